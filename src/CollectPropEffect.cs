using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得道具时，道具图标飞向背包的特效. 飞完后隐藏自己，回到特效池.
/// </summary>
public class CollectPropEffect : BaseObject
{
    public Image icon;
    public float flyTime = 0.5f;

    public void StartFly(string propId, Vector3 from, Vector3 to, Prop.PropType propType, Action finish)
    {
        icon.sprite = Resources.Load<Sprite>(CSVConfig<PropVO, PropCfg>.Instance.GetData(propId).PropPath);
        transform.position = from;
        // A coroutine stops if this object is deactivated mid-flight; finish then never runs.
        StartCoroutine(Fly(from, to, finish));
    }

    IEnumerator Fly(Vector3 from, Vector3 to, Action finish)
    {
        for (float time = 0f; time < flyTime; time += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(from, to, time / flyTime);
            yield return null;
        }
        // The loop ends before time reaches flyTime, so this snaps to the exact target. A flyTime
        // of 0 or less lands at once.
        transform.position = to;
        // Hidden before finish runs, so the callback already sees it inactive.
        gameObject.SetActive(false);
        finish?.Invoke();
    }
}
