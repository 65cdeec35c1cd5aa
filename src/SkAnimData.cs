/*
 * Serializable inspector data that names a Spine component and a list of its animation names, with
 * a SpineEntity for playing them that is created on first use.
 */
using System;
using Spine.Unity;
using UnityEngine;
using Clover.Attributes;

[Serializable]
public class SkAnimData
{
    [HideInInspector] public Component target;
    public Component spineTarget;
    [SpineName(dataField = nameof(SpineTarget))]
    public string[] anims;

    /// <summary>
    /// Falls back to target only when spineTarget is unset; spineTarget wins when both are set.
    /// </summary>
    public Component SpineTarget {
        get {
            if (target != null && spineTarget == null)
            {
                return target;
            }
            return spineTarget;
        }
    }

    public string GetAnim(int index)
    {
        // An out-of-range index returns an empty string rather than throwing.
        if(index < 0 || index > anims.Length - 1)
        {
            return "";
        }

        return anims[index];
    }

    private SpineEntity _controller;
    public SpineEntity Controller {
        get {
            if(SpineTarget == null)
            {
                Debug.LogError("未设置target");
                return null;
            }

            // Created once on first access and reused, so changing the target afterwards does not
            // rebuild it.
            if (_controller == null)
            {
                _controller = new SpineEntity(SpineTarget.GetComponent<ISkeletonAnimation>());
            }
            return _controller;
        }
    }
}
