using Spine;
using Spine.Unity;

/// <summary>
/// SkeletonAnimation（场景骨骼动画）控制器
/// </summary>
public class SKAnimCtl : BaseSkCtl
{
    public SKAnimCtl(SkeletonAnimation skAnim) : base(skAnim)
    {
    }

    /// <summary>
    /// The constructor accepts only a SkeletonAnimation, so this cast holds.
    /// </summary>
    private SkeletonAnimation SkAnim => (SkeletonAnimation)SkeletonAnimation;

    protected override AnimationState State => SkAnim.AnimationState;

    protected override SkeletonDataAsset DataAsset
    {
        set => SkAnim.skeletonDataAsset = value;
    }

    protected override string InitialSkinName
    {
        set => SkAnim.initialSkinName = value;
    }

    protected override void InitializeSkeleton(bool overwrite)
    {
        // overwrite is passed straight to Spine's Initialize.
        SkAnim.Initialize(overwrite);
        // Skeletons whose events carry audio get a SpineAudioListener.
        SpineAudioListener.CheckAudioListener(SkAnim);
    }

    public override void UpdateImmediately()
    {
        // A zero delta applies the current animation state without advancing time.
        SkAnim.Update(0);
    }

    /// <summary>
    /// 设置渲染层
    /// </summary>
    public void UpdateSortingLayer(string sortingLayer)
    {
        // The Renderer must be on the same GameObject as SkAnim. It is fetched on every call.
        SkAnim.GetComponent<UnityEngine.Renderer>().sortingLayerName = sortingLayer;
    }

    /// <summary>
    /// 设置渲染层和层内顺序
    /// </summary>
    public void UpdateSortingLayer(string sortingLayer, int sortingOrder)
    {
        var render = SkAnim.GetComponent<UnityEngine.Renderer>();
        render.sortingLayerName = sortingLayer;
        render.sortingOrder = sortingOrder;
    }
}
