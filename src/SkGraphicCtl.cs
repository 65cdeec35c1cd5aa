using Spine;
using Spine.Unity;

/// <summary>
/// SkeletonGraphic（UI骨骼动画）控制器
/// </summary>
public class SkGraphicCtl : BaseSkCtl
{
    public SkGraphicCtl(SkeletonGraphic skGraphic) : base(skGraphic)
    {
    }

    /// <summary>
    /// The constructor accepts only a SkeletonGraphic, so this cast holds.
    /// </summary>
    private SkeletonGraphic SkGraphic => (SkeletonGraphic)SkeletonAnimation;

    protected override AnimationState State => SkGraphic.AnimationState;

    protected override SkeletonDataAsset DataAsset
    {
        set => SkGraphic.skeletonDataAsset = value;
    }

    protected override string InitialSkinName
    {
        set => SkGraphic.initialSkinName = value;
    }

    protected override void InitializeSkeleton(bool overwrite)
    {
        // Unlike SKAnimCtl, no SpineAudioListener check is made here.
        SkGraphic.Initialize(overwrite);
    }

    public override void UpdateImmediately()
    {
        // A zero delta applies the current animation state without advancing time.
        SkGraphic.Update(0);
    }
}
