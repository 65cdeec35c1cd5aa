// Stand-in for spine-unity's components: SkeletonAnimation (world space) and SkeletonGraphic (UI) build a Skeleton and an AnimationState from their data asset, and the frame loop's Update advances them.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonAnimation : MonoBehaviour, ISkeletonAnimation, IHasSkeletonDataAsset
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName = "default";
        public bool loop;
        public float timeScale = 1f;
        public SpriteMaskInteraction maskInteraction = SpriteMaskInteraction.None;
        [SerializeField] string _animationName;

        [NonSerialized] public AnimationState state;
        [NonSerialized] Skeleton m_Skeleton;

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;

        // Read before Awake (or after the asset was set) they initialize first, as in spine-unity.
        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return m_Skeleton;
            }
        }

        // The animation on track 0. Setting the one already playing with the same loop does nothing; an empty name clears the track.
        public string AnimationName
        {
            get
            {
                Initialize(false);
                return state == null ? _animationName : state.GetCurrent(0)?.Animation.Name;
            }
            set
            {
                Initialize(false);
                var current = state?.GetCurrent(0);
                if (current != null && current.Animation.Name == value && current.Loop == loop) return;
                _animationName = value;
                if (state == null) return;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        // Rebuilds the skeleton and state when asked to overwrite or not built yet; without a data asset there are none.
        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite) return;
            state = null;
            m_Skeleton = null;
            SkeletonSetup.Build(skeletonDataAsset, initialSkinName, _animationName, loop, out m_Skeleton, out state);
        }

        // The mesh renderer (sorting layer and order) is added when missing, as RequireComponent would.
        void Awake()
        {
            if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
            Initialize(false);
        }

        void Update() => Advance(Time.deltaTime);

        internal void Advance(float deltaTime)
        {
            state?.Update(deltaTime * timeScale);
        }
    }

    public class SkeletonGraphic : MaskableGraphic, ISkeletonAnimation, IHasSkeletonDataAsset
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName = "default";
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;

        [NonSerialized] AnimationState m_State;
        [NonSerialized] Skeleton m_Skeleton;

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return m_State;
            }
        }

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return m_Skeleton;
            }
        }

        public void Initialize(bool overwrite)
        {
            if (m_State != null && !overwrite) return;
            m_State = null;
            m_Skeleton = null;
            SkeletonSetup.Build(skeletonDataAsset, initialSkinName, startingAnimation, startingLoop, out m_Skeleton, out m_State);
        }

        void Awake() => Initialize(false);

        void Update() => Advance(Time.deltaTime);

        internal void Advance(float deltaTime)
        {
            m_State?.Update(deltaTime * timeScale);
        }
    }

    // spine-unity's public Update(float), e.g. Update(0) to apply a change at once. It lives here so that the
    // frame loop's Update message finds only the components' own Update().
    public static class SkeletonUpdateExtensions
    {
        public static void Update(this SkeletonAnimation animation, float deltaTime) => animation.Advance(deltaTime);

        public static void Update(this SkeletonGraphic graphic, float deltaTime) => graphic.Advance(deltaTime);
    }

    internal static class SkeletonSetup
    {
        // The skin is set unless it is "default"; a starting animation the data does not have is skipped.
        internal static void Build(SkeletonDataAsset asset, string skinName, string animationName, bool loop, out Skeleton skeleton, out AnimationState state)
        {
            skeleton = null;
            state = null;
            if (asset == null) return;
            skeleton = new Skeleton(asset.GetSkeletonData(false));
            if (!string.IsNullOrEmpty(skinName) && skinName != "default") skeleton.SetSkin(skinName);
            state = new AnimationState(asset.GetAnimationStateData());
            var animation = string.IsNullOrEmpty(animationName) ? null : skeleton.Data.FindAnimation(animationName);
            if (animation != null) state.SetAnimation(0, animation, loop);
        }
    }
}
