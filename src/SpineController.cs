/*
 * MonoBehaviour that wraps the Spine component found on controlTarget, or on its own GameObject
 * when that is unset, in a SpineEntity during Awake. Controller is null until Awake runs.
 */
using Spine.Unity;
using UnityEngine;

public class SpineController : MonoBehaviour
{
    public Component controlTarget;

    private SpineEntity _spineEntity;

    private void Awake()
    {
        if (controlTarget == null)
        {
            controlTarget = this;
        }

        _spineEntity = new SpineEntity(controlTarget.GetComponent<ISkeletonAnimation>());
    }

    public SpineEntity Controller => _spineEntity;
}
