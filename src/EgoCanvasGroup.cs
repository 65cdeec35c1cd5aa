/*
 * Fades a UI subtree that holds Spine SkeletonGraphic children: SetAlpha writes the value into
 * each skeleton's color alpha and into one ordinary CanvasGroup, and Alpha returns the last value
 * passed in.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class EgoCanvasGroup : BaseObject
{
    [Range(0, 1)]
    public float alpha = 1f;

    private float currentAlpha = 1f;

    public void SetAlpha(float alpha)
    {
        this.currentAlpha = alpha;

        // Only active objects are found, so a skeleton activated later keeps its old alpha until
        // SetAlpha runs again.
        SkeletonGraphic[] sgs = this.gameObject.GetComponentsInChildren<SkeletonGraphic>();
        foreach (SkeletonGraphic sg in sgs)
        {
            var canvas_group = sg.GetComponent<CanvasGroup>();
            if (canvas_group == null)
            {
                canvas_group = sg.gameObject.AddComponent<CanvasGroup>();
            }

            canvas_group.interactable = true;
            // Each skeleton gets its own group that ignores parent groups, so the alpha set on the
            // ordinary group below is not applied on top of the color alpha.
            canvas_group.ignoreParentGroups = true;

            var sg_color = sg.color;
            sg_color.a = alpha;
            sg.color = sg_color;
        }
        // Takes the first CanvasGroup found, checking this object first, and skips the Spine
        // children's own groups, whose fade already comes from their color.
        var ui_sg = System.Array.Find(this.gameObject.GetComponentsInChildren<CanvasGroup>(), g => g.GetComponent<SkeletonGraphic>() == null);
        if (ui_sg != null)
        {
            ui_sg.alpha = alpha;
        }
    }

    public float Alpha => this.currentAlpha;
}
