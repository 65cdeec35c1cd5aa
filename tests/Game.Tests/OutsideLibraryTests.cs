using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's files that rest on the outside libraries' stand-ins (DOTween, Video, Playables, EventSystems).</summary>
    public class OutsideLibraryTests : GameTest
    {
        [Fact]
        public void ShakeItemShakesItsTransformAroundItsOriginAndEndsThere()
        {
            var shake = new GameObject("Token").AddComponent<ShakeItem>();
            shake.shakeItem = new GameObject("Icon").transform;
            shake.shakeItem.SetParent(shake.transform, false);
            // The icon starts away from local zero, yet must end at zero: the shake is centred on
            // local zero, not on the start position.
            shake.shakeItem.localPosition = new Vector3(3, 3, 0);
            int finished = 0;

            shake.Play(() => finished++);
            Assert.True(shake.IsShaking);
            float furthest = 0;
            // The shake still runs after 11 frames and has ended by the 12th.
            for (int i = 0; i < 11; i++)
            {
                Frames(1);
                furthest = Mathf.Max(furthest, shake.shakeItem.localPosition.magnitude);
            }
            Assert.True(shake.IsShaking);
            Frames(1);

            Assert.True(furthest > 0.05f, "it moved: " + furthest);
            // The bound allows for float rounding.
            Assert.True(furthest <= shake.shakeStrength.magnitude + 1e-3f);
            Assert.Equal(Vector3.zero, shake.shakeItem.localPosition);
            Assert.False(shake.IsShaking);
            Assert.Equal(1, finished);
        }

        [Fact]
        public void GrassOnAUIImageDissolvesOnlyItsOwnMaterial()
        {
            var shared = new Material(Shader.Find("Dissolve"));
            var go = Inactive("Grass");
            var grass = go.AddComponent<GrassControl>();
            grass.image = go.AddComponent<Image>();
            grass.image.material = shared;
            go.SetActive(true);
            Frames(1);

            grass.TweenToEnd();
            Frames(61);
            // The image gets its own material at 1. The shared one checked next keeps 0.
            Assert.Equal(1f, grass.image.material.GetFloat("_DissolvePower"));
            Assert.Equal(0f, shared.GetFloat("_DissolvePower"));
        }

        [Fact]
        public void PlayVideoTriggerPreparesThePlayerAndRaisesOnFinishAtItsLoopPoint()
        {
            var go = Inactive("Video");
            var player = go.AddComponent<VideoPlayer>();
            player.clip = new VideoClip { name = "Intro", length = 0.5 };
            var trigger = go.AddComponent<PlayVideoTrigger>();
            trigger.videoPlayer = player;
            trigger.onFinish = new UnityEvent();
            int finished = 0;
            trigger.onFinish.AddListener(() => finished++);
            go.SetActive(true);
            Frames(1);

            trigger.TurnOn();
            // The 0.5 s clip at 60 frames a second is 30 frames. onFinish lands in the two frames
            // after that, so both sides are checked.
            Frames(30);
            Assert.Equal(0, finished);
            Frames(2);
            Assert.Equal(1, finished);
            // The preparation timeout was stopped when the player was ready.
            Frames(120);
            Assert.Equal(1, finished);

            // A player whose screen is still hidden outlasts the 2 s timeout, which ends the trigger;
            // the video does not start when the screen shows later.
            var screen = Inactive("Screen");
            var late = screen.AddComponent<VideoPlayer>();
            late.clip = new VideoClip { name = "Outro", length = 0.5 };
            var lateGo = Inactive("LateVideo");
            var lateTrigger = lateGo.AddComponent<PlayVideoTrigger>();
            lateTrigger.videoPlayer = late;
            lateTrigger.onFinish = new UnityEvent();
            lateTrigger.onFinish.AddListener(() => finished++);
            lateGo.SetActive(true);
            lateTrigger.TurnOn();
            // 120 frames is the 2 s timeout; the extra frame puts the check past it.
            Frames(121);
            Assert.Equal(2, finished);
            screen.SetActive(true);
            // The trigger has already finished, so showing the screen raises nothing more.
            Frames(60);
            Assert.Equal(2, finished);
        }

        [Fact]
        public void PlayTimelineTriggerRunsItsHandlesThenRaisesOnFinishWhenTheDirectorStops()
        {
            var go = Inactive("Timeline");
            var trigger = go.AddComponent<PlayTimelineTrigger>();
            trigger.director = go.AddComponent<PlayableDirector>();
            trigger.onHandles = new UnityEvent();
            trigger.onFinishHandles = new UnityEvent();
            var log = new System.Collections.Generic.List<string>();
            trigger.onHandles.AddListener(() => log.Add("start"));
            trigger.onFinishHandles.AddListener(() => log.Add("stop"));
            go.SetActive(true);

            trigger.TurnOn();
            // onHandles runs synchronously inside TurnOn.
            Assert.Equal(new[] { "start" }, log);
            Frames(59);
            Assert.Equal(new[] { "start" }, log);
            // The stop is raised between frames 60 and 61.
            Frames(2);
            Assert.Equal(new[] { "start", "stop" }, log);
        }

        [Fact]
        public void PointerOverAGameMenuButtonPlaysItsHoverAnimationsAndAClickReachesItsHandler()
        {
            // SimulatePointer and SimulateClick work through this event system.
            new GameObject("EventSystem", typeof(EventSystem));
            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
            var root = new GameObject("MenuButton", typeof(RectTransform));
            root.SetActive(false);
            root.transform.SetParent(canvas.transform, false);
            var button = new GameObject("Button", typeof(RectTransform), typeof(Image), typeof(Button));
            button.transform.SetParent(root.transform, false);
            ((RectTransform)button.transform).sizeDelta = new Vector2(100, 100);
            var spine = new GameObject("Spine").AddComponent<SkeletonAnimation>();
            spine.transform.SetParent(root.transform, false);
            spine.skeletonDataAsset = Skeleton(0.1f, "idle", "hoverIn", "hoverOut");
            var menu = root.AddComponent<GameMenuButton>();
            menu.button = button.GetComponent<Button>();
            menu.animData = new SkAnimData { spineTarget = spine, anims = new[] { "idle", "hoverIn", "hoverOut" } };
            menu.onClick = new UnityEvent();
            int clicks = 0;
            menu.onClick.AddListener(() => clicks++);
            root.SetActive(true);
            Frames(1);

            EventSystem.SimulatePointer(new Vector2(20, 20), false);
            Assert.Equal("hoverIn", spine.AnimationName);
            EventSystem.SimulateClick(new Vector2(20, 20));
            Assert.Equal(1, clicks);
            EventSystem.SimulatePointer(new Vector2(300, 300), false);
            Assert.Equal("hoverOut", spine.AnimationName);
            // When hoverOut ends, the spine goes back to idle.
            Frames(10);
            Assert.Equal("idle", spine.AnimationName);
            EventSystem.SimulateClick(new Vector2(300, 300));
            // A click outside the button does not reach onClick.
            Assert.Equal(1, clicks);
        }
    }
}
