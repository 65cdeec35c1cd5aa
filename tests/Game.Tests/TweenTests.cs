using PrineBex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's own tween engine, driven by the frame loop (60 frames a second).</summary>
    public class TweenTests : GameTest
    {
        /// <summary>
        /// The default tolerance is 0.02; the checks at end points pass a tighter one.
        /// </summary>
        static void Near(float expected, float actual, float eps = 0.02f) =>
            Assert.True(Mathf.Abs(expected - actual) < eps, $"expected {expected}, got {actual}");

        [Fact]
        public void ShortcutMovesFromStartToEndOverItsDurationWithItsEaseAndFinishesOnce()
        {
            var go = new GameObject("Mover");
            int finished = 0;
            var tween = go.transform.TweenMove(1f, Vector3.zero, new Vector3(10, 0, 0));
            tween.easeMethod = EaseMethod.easeInQuad;
            tween.SetOnFinished(() => finished++);

            Frames(30);
            // easeInQuad at the halfway point gives 0.5² = 0.25 of the way: 0.25 × 10 = 2.5.
            Near(2.5f, go.transform.position.x);
            Frames(29);
            Assert.Equal(0, finished);
            // Frame 60 is exactly 1 s: the tween reaches its end and finishes once.
            Frames(1);
            Near(10f, go.transform.position.x, 1e-3f);
            Assert.Equal(1, finished);
            // Frames after the end fire no further finish, and the tween is disabled.
            Frames(30);
            Assert.Equal(1, finished);
            Assert.False(tween.enabled);
        }

        [Fact]
        public void StopPauseGotoAndFlipActOnAllTweensOfAGameObject()
        {
            var go = new GameObject("Door");
            var move = go.transform.TweenLocalMoveX(1f, 0f, 60f);
            go.transform.TweenLocalRotateZ(1f, 0f, 90f);
            Frames(30);

            // The pause comes halfway through (30 of 60 frames), so x is 30 and z is 45, and the
            // 10 paused frames change nothing.
            go.transform.TweenPause();
            Frames(10);
            Near(30f, go.transform.localPosition.x);
            Near(45f, go.transform.localEulerAngles.z);

            // Goto applies immediately to both tweens: 0.25 × 60 = 15 and 0.25 × 90 = 22.5.
            go.transform.TweenGoto(0.25f);
            Near(15f, go.transform.localPosition.x);
            Near(22.5f, go.transform.localEulerAngles.z);

            go.transform.TweenUnPause();
            // The flip makes the tweens run backwards. 6 frames is 0.1 s, taking them from 0.25 to
            // 0.15: 9 and 13.5.
            go.transform.TweenFlip();
            Frames(6);
            Near(9f, go.transform.localPosition.x, 0.05f);
            Near(13.5f, go.transform.localEulerAngles.z, 0.05f);

            // A plain stop leaves the values where they are. Stop(true) puts both back at their
            // starting values.
            go.transform.TweenStop();
            Frames(5);
            Near(9f, go.transform.localPosition.x, 0.05f);
            Assert.False(move.enabled);
            go.transform.TweenStop(true);
            Near(0f, go.transform.localPosition.x, 1e-3f);
            Near(0f, go.transform.localEulerAngles.z, 1e-3f);
        }

        [Fact]
        public void PlayTweenPlaysOnlyItsGroupForwardAndBackAndRaisesOnFinished()
        {
            var go = new GameObject("Panel");
            var move = go.AddComponent<TweenPosition>();
            // Group 1 holds tweens of 0.5 s and 1 s. The fade is in group 2, so playing group 1
            // leaves the alpha at 0.3.
            move.from = Vector3.zero; move.to = new Vector3(0, 100, 0); move.duration = 0.5f; move.tweenGroup = 1; move.enabled = false;
            var scale = go.AddComponent<TweenScale>();
            scale.from = Vector3.zero; scale.to = Vector3.one; scale.duration = 1f; scale.tweenGroup = 1; scale.enabled = false;
            var fade = go.AddComponent<TweenAlpha>();
            fade.from = 0; fade.to = 1; fade.tweenGroup = 2; fade.enabled = false;
            var group = go.AddComponent<CanvasGroup>();
            group.alpha = 0.3f;
            var play = go.AddComponent<EgoPlayTween>();
            play.tweenGroup = 1;
            int finished = 0;
            play.AddOnFinished(() => finished++);
            // One frame runs with every tween disabled, so nothing moves before PlayForward.
            Frames(1);

            play.PlayForward();
            Frames(30);
            Near(100f, go.transform.localPosition.y, 1e-3f);
            Assert.Equal(0, finished);
            Frames(30);
            Near(1f, go.transform.localScale.x, 1e-3f);
            // OnFinished fires once, when the longest tween in the group ends at 1 s.
            Assert.Equal(1, finished);
            Near(0.3f, group.alpha, 1e-3f);
            Assert.False(fade.enabled);

            play.PlayReverse();
            // One frame past 1 s covers the boundary of the reverse run.
            Frames(61);
            Near(0f, go.transform.localPosition.y, 1e-3f);
            Near(0f, go.transform.localScale.x, 1e-3f);
            Assert.Equal(2, finished);
        }

        [Fact]
        public void SequenceRunsItsAppendedTweensOneAfterAnother()
        {
            var go = new GameObject("Card");
            var sequence = new TweenSequence();
            sequence.Append(go.transform.TweenLocalMoveX(1f, 0f, 5f));
            sequence.Append(go.transform.TweenLocalMoveY(0.5f, 0f, 3f));
            int finished = 0;
            sequence.AddOnFinished(() => finished++);
            // Appended tweens do not run until Play, so after 5 frames x is still 0.
            Frames(5);
            Near(0f, go.transform.localPosition.x, 1e-3f);

            sequence.Play();
            Frames(30);
            Near(2.5f, go.transform.localPosition.x);
            Near(0f, go.transform.localPosition.y, 1e-3f);
            // After 75 frames (1.25 s), x has finished and y is halfway through its 0.5 s, at 1.5.
            Frames(45);
            Near(5f, go.transform.localPosition.x, 1e-3f);
            Near(1.5f, go.transform.localPosition.y);
            Assert.Equal(0, finished);
            // At 90 frames (1.5 s), y reaches 3 and the sequence finishes exactly once.
            Frames(15);
            Near(3f, go.transform.localPosition.y, 1e-3f);
            Assert.Equal(1, finished);
            Frames(30);
            Assert.Equal(1, finished);
        }

        [Fact]
        public void WindowMotionsRaiseCompleteWhenTheyEndAndPlayAgainOnEveryOpen()
        {
            Services();
            LogIn();
            // As AlertWindow.Show opens it.
            var motion = new PopupMotion { duration = 0.5f, easeMethod = EaseMethod.easeOutBack };
            int complete = 0, showedAt = -1, frames = 0;
            float largest = 0;
            motion.AddListener(EventIds.COMPLETE, () => complete++);
            Visitor.Window.Open(AlertWindow.Instance, motion, new AlertWindow.Param { contentId = "Alert", buttonType = AlertButtonType.Confirm });
            // The loop stops at the first complete, or after 60 frames.
            for (; frames < 60 && complete == 0; frames++)
            {
                Frames(1);
                var asset = AlertWindow.Instance.Asset;
                float scale = asset != null ? asset.transform.localScale.x : 0;
                if (showedAt < 0 && scale > 0) showedAt = frames;
                largest = Mathf.Max(largest, scale);
            }

            Assert.Equal(1, complete);
            // A duration of 0.5 s is 30 frames, give or take one frame.
            Assert.InRange(frames - showedAt, 29, 31);
            // easeOutBack goes past the end value before settling at 1.
            Assert.True(largest > 1.05f, "easeOutBack overshoots");
            Near(1f, AlertWindow.Instance.transform.localScale.x, 1e-3f);
            Frames(30);
            Assert.Equal(1, complete);
            Assert.Same(AlertWindow.Instance, Visitor.Window.TopWindow);

            // The menu's Option button and SettingWindow.Show let their window fall from screen height to where it
            // rests; the option window closes by rising back, and both fall again when opened again.
            Visitor.View.ChangeView(ExampleUIMenuView.Instance);
            Frames(3);
            void Falls(EgoWindow window, System.Action open, string closeButton)
            {
                // Each window is opened twice, to check that the fall plays again on the second
                // open.
                for (int time = 0; time < 2; time++)
                {
                    open();
                    var ys = new System.Collections.Generic.List<float>();
                    for (int f = 0; f < 40 && !window.IsShowed; f++)
                    {
                        Frames(1);
                        if (window.Asset != null) ys.Add(window.transform.localPosition.y);
                    }
                    // The window starts above 1000, passes y = 540 on the way down, and comes to
                    // rest at 0.
                    Assert.True(ys[0] > 1000f, $"starts at {ys[0]}");
                    Assert.Contains(ys, y => Mathf.Abs(y - 540f) < 1f);
                    Near(0f, ys[ys.Count - 1], 1e-3f);
                    Frames(60);
                    window.GetComponent<Button>(closeButton).onClick.Invoke();
                    for (int f = 0; f < 120 && window.IsOpen; f++) Frames(1);
                    Assert.False(window.IsOpen);
                }
            }
            Falls(ExampleUIOptionWindow.Instance, () => Visitor.View.CurrentView.GetComponent<Button>("OptionBtn").onClick.Invoke(), "CloseBtn");
            Falls(SettingWindow.Instance, () => SettingWindow.Show(new SettingWindow.Param { uiType = SettingWindow.UIType.Setting }), "Content/CloseBtn");
        }
    }
}
