using System.Collections.Generic;
using PrineBex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test first sets up the screen services, then drives the game one frame at a time
    /// through Frames.
    /// </summary>
    public class ScreensTests : GameTest
    {
        readonly Transform windowLayer;

        /// <summary>The screen services as FrameWork.OnInitialized sets them up under the boot scene's canvas layers.</summary>
        public ScreensTests()
        {
            Services();
            // Services() has to run first, because the root canvas and its "Window" layer only
            // exist after it.
            windowLayer = Visitor.Adaption.RootCanvas.transform.Find("Window");
        }

        /// <summary>
        /// A key is pressed for one frame and released for one frame, so a handler that checks for
        /// a key-down sees exactly one press per call.
        /// </summary>
        static void Key(KeyCode key)
        {
            Input.Press(key);
            Frames(1);
            Input.Release(key);
            Frames(1);
        }

        [Fact]
        public void MenuButtonChangesViewClosingTheOldBeforeShowingTheNew()
        {
            Visitor.View.ChangeView(ExampleUIMenuView.Instance);
            Frames(3);
            EgoView menu = Visitor.View.CurrentView;
            var log = new List<string>();
            // The listeners are added after the menu is already showing, so the menu's own SHOW
            // and SHOWED events are not logged.
            foreach (var evt in new[] { EventIds.SHOW, EventIds.SHOWED, EventIds.CLOSE, EventIds.CLOSED })
            {
                Visitor.View.AddListener<View>(evt, v => log.Add(evt + " " + v.UI.ScreenName));
            }

            Click(menu.GetComponent<Button>("AudioBtn"));
            Frames(3);

            // The old view must finish closing (CLOSE, CLOSED) before the new view's SHOW starts.
            Assert.Equal(new[] { "CLOSE ExampleUIMenuView", "CLOSED ExampleUIMenuView", "SHOW ExampleAudioView", "SHOWED ExampleAudioView" }, log);
            Assert.True(Visitor.View.IsCurrentView<ExampleAudioView>());
            Assert.False(menu.Asset.activeSelf);
            Assert.True(Visitor.View.CurrentView.Asset.activeSelf);
        }

        [Fact]
        public void DarkModalSitsUnderTheTopModalWindowAndHidesWhenNoneIsLeft()
        {
            var test = ExampleTestWindow.Instance;
            Visitor.Window.Open(test, null, new ExampleTestWindow.TestParam("hi"));
            var calls = new List<string>();
            AlertWindow.Show("Alert", () => calls.Add("confirm"), () => calls.Add("cancel"), () => calls.Add("close"));
            // 60 frames is one second at 60 fps, which is long enough for both windows' open
            // motions to finish.
            Frames(60);
            EgoWindow alert = AlertWindow.Instance;
            Transform modal = windowLayer.Find("DarkModal(Clone)");

            Assert.Same(alert, Visitor.Window.TopWindow);
            // The rule: the dark modal is always the sibling directly below whichever window is on
            // top.
            Assert.Equal(alert.transform.GetSiblingIndex() - 1, modal.GetSiblingIndex());
            Assert.True(modal.gameObject.activeSelf);

            Click(alert.GetComponent<Button>("ConfirmBtn"));
            Frames(60);
            // Confirm fires its own callback and then the close callback; the cancel callback
            // never runs.
            Assert.Equal(new[] { "confirm", "close" }, calls);
            Assert.Same(test, Visitor.Window.TopWindow);
            Assert.Equal("接受到传参：hi", test.GetComponent<Text>("ParamText").text);
            Assert.Equal(test.transform.GetSiblingIndex() - 1, modal.GetSiblingIndex());

            Click(test.GetComponent<Button>("Button-close"));
            Frames(60);
            Assert.Null(Visitor.Window.TopWindow);
            Assert.False(modal.gameObject.activeSelf);
            // Closing the test window destroys it, but the alert closed earlier is not destroyed.
            Assert.True(test.IsDistroyed);
            Assert.False(alert.IsDistroyed);
        }

        [Fact]
        public void AWindowClosedWhileItsPrefabLoadsClosesOnceItHasFallenIntoView()
        {
            var option = ExampleUIOptionWindow.Instance;
            Visitor.Window.Open(option, new FallUIMotion(0.5f));
            // Close is called in the same frame as Open, while the prefab is still loading. The
            // window must still end up closed once its 0.5 s fall has played, and 120 frames
            // covers that.
            Visitor.Window.Close(option);
            Frames(120);
            Assert.False(Visitor.Window.IsOpened(option));
            Assert.False(option.Asset.activeSelf);
        }

        [Fact]
        public void LowMemoryDropsOnlyClosedCachedViews()
        {
            Visitor.View.ChangeView(ExampleUIMenuView.Instance);
            Frames(3);
            EgoView menu = Visitor.View.CurrentView;
            Visitor.View.ChangeView(ExampleAudioView.Instance);
            Frames(3);

            // The low-memory handler runs synchronously, so the assertions follow with no frames
            // in between.
            Application.RaiseLowMemory();
            Assert.True(menu.IsDistroyed);
            Assert.False(Visitor.View.CurrentView.IsDistroyed);
        }

        [Fact]
        public void DemoFinishFadesOutThenClosesAndFadesInOnTheMenu()
        {
            Visitor.View.ChangeView(ExampleGameView.Instance);
            Visitor.Window.Open(DemoFinishWindow.Instance);
            Frames(3);
            GameObject fade = Visitor.CameraFade.Asset;

            Press(DemoFinishWindow.Instance.GetComponent<DemoFinishWindow>(), "MenuBtn");
            // At 15 frames (0.25 s) the fade is still covering the screen and the window has not
            // closed yet.
            Frames(15);
            Assert.True(fade.activeSelf);
            Assert.True(Visitor.Window.IsOpened(DemoFinishWindow.Instance));

            // By 45 frames the window has closed and the menu is showing. By 85 frames the fade-in
            // has finished.
            Frames(30);
            Assert.False(Visitor.Window.IsOpened(DemoFinishWindow.Instance));
            Assert.True(Visitor.View.IsCurrentView<ExampleUIMenuView>());
            Frames(40);
            Assert.False(fade.activeSelf);
        }

        [Fact]
        public void BackKeyClosesTheTopWindowElseReachesTheView()
        {
            Visitor.View.ChangeView(ExampleAudioView.Instance);
            var test = ExampleTestWindow.Instance;
            Visitor.Window.Open(test);
            AlertWindow.Show("Alert");
            Frames(60);

            // The first Back closes only the alert, because it is the top window. The 60 frames
            // let its close motion finish.
            Key(KeyCode.Escape);
            Frames(60);
            Assert.Same(test, Visitor.Window.TopWindow);

            Key(KeyCode.Escape);
            // No frames are run after this Key, so the test window must close within the two
            // frames Key itself steps.
            Assert.Null(Visitor.Window.TopWindow);
            Assert.True(Visitor.View.IsCurrentView<ExampleAudioView>());

            // With no window left, Back reaches the view, which returns to the menu.
            Key(KeyCode.Escape);
            Frames(3);
            Assert.True(Visitor.View.IsCurrentView<ExampleUIMenuView>());
        }

        [Fact]
        public void PauseButtonOpensThePauseWindowAndClosingItRestoresTheSpeed()
        {
            Visitor.View.ChangeView(ExampleGameView.Instance);
            new GameObject("ObjectControl").AddComponent<ObjectControl>();
            Frames(3);
            // The speed is 2 rather than 1, so the test can check that unpausing restores this
            // value and not a default.
            Visitor.GameCenter.GameSpeed = 2;

            ObjectControl.instance.DoGameButton(ButtonType.pause);
            Frames(3);
            Assert.True(Visitor.Window.IsTopWindow(PauseWindow.Instance));
            Assert.Equal(0, Time.timeScale);

            ObjectControl.instance.DoGameButton(ButtonType.pause);
            Frames(3);
            Assert.False(Visitor.Window.IsOpened(PauseWindow.Instance));
            Assert.Equal(2, Time.timeScale);

            // No hint was ever shown: cleaning the hints has nothing to do.
            ObjectControl.instance.Clean();

            // A focused mini-game forbids pausing: the button acts as Back and no pause window opens.
            new GameObject("MiniGame").AddComponent<BaseMiniGame>();
            ObjectControl.instance.DoGameButton(ButtonType.pause);
            Frames(3);
            Assert.False(Visitor.Window.IsOpened(PauseWindow.Instance));
            Assert.Equal(2, Time.timeScale);
        }

        static SimpleNavItem NavItem(string name)
        {
            var go = new GameObject(name);
            var item = go.AddComponent<SimpleNavItem>();
            item.hoverItem = new GameObject(name + "Hover");
            item.hoverItem.transform.SetParent(go.transform);
            return item;
        }

        [Fact]
        public void ArrowKeysMoveTheHoverToTheItemInThatDirection()
        {
            var a = NavItem("A");
            var b = NavItem("B");
            var c = NavItem("C");
            a.right = b;
            b.left = a;
            b.down = c;
            c.up = b;
            var nav = new GameObject("Nav").AddComponent<ExampleEgoNav>();
            nav.firstItem = a;
            // Two frames let the navigation hover its first item.
            Frames(2);
            Assert.True(a.IsHover);

            Key(KeyCode.RightArrow);
            Assert.Same(b, Visitor.Navigation.CurrentHoverItem);
            Assert.True(b.hoverItem.activeSelf);

            Key(KeyCode.DownArrow);
            // C has no left neighbour, so LeftArrow leaves the hover on C.
            Key(KeyCode.LeftArrow);
            Assert.Same(c, Visitor.Navigation.CurrentHoverItem);
            Assert.False(b.IsHover);

            // Hidden and shown again while hovered, mid-punch: the highlight rests at full size.
            c.gameObject.SetActive(false);
            c.gameObject.SetActive(true);
            Assert.True(c.hoverItem.activeSelf);
            Assert.Equal(Vector3.one, c.hoverItem.transform.localScale);
        }

        [Fact]
        public void SpriteSizedToAWidthKeepsTheAspectOfItsPartOfTheSheet()
        {
            // Only the 64x32 rect of the 512x512 texture is used, so the aspect is 2:1. A width of
            // 100 gives a height of 50, and a scale of 2 gives a height of 1.
            var sprite = Sprite.Create(new Texture2D(512, 512), new Rect(0, 0, 64, 32), Vector2.zero);
            var image = new GameObject("Image").AddComponent<Image>();
            image.SetSprite(sprite, 100);
            Assert.Equal(new Vector2(100, 50), image.rectTransform.sizeDelta);
            var renderer = new GameObject("Sprite").AddComponent<SpriteRenderer>();
            renderer.SetSprite(sprite, 2);
            Assert.Equal(new Vector3(2, 1, 0), renderer.transform.localScale);
        }

        [Fact]
        public void AxisDragFiresOnceItHasMovedPastTheDeadZoneForItsValidTime()
        {
            var area = new GameObject("Axis").AddComponent<VirtualAxisDragArea>();
            (area.inputValidTime, area.deadDelta) = (0.5f, 10);
            var fired = new List<EgoDirection>();
            area.OnAxisDragAction = fired.Add;
            void Drag<T>(ExecuteEvents.EventFunction<T> handler, float x) where T : IEventSystemHandler
                => ExecuteEvents.Execute(area.gameObject, new PointerEventData(EventSystem.current) { position = new Vector2(x, 0) }, handler);

            Drag(ExecuteEvents.beginDragHandler, 0);
            // These first 20 frames (about 0.33 s) are already past the dead zone but under the
            // valid time, so nothing fires.
            for (int i = 0; i < 20; i++) { Frames(1); Drag(ExecuteEvents.dragHandler, 20 + i); }
            Assert.Empty(fired);
            for (int i = 0; i < 20; i++) { Frames(1); Drag(ExecuteEvents.dragHandler, 40 + i); }
            // After 40 frames the drag fires exactly once, to the right, even though dragging
            // continues.
            Assert.Equal(new[] { EgoDirection.right }, fired);
        }

        static RedPointItem RedPoint(string path)
        {
            // The item starts inactive so its path and dot are set before it is enabled.
            var go = Inactive(path);
            var item = go.AddComponent<RedPointItem>();
            item.redPointPath = path;
            item.redPoint = new GameObject(path + "Dot");
            go.SetActive(true);
            return item;
        }

        [Fact]
        public void ChildRedPointLightsItsParentUntilTheLastChildIsCleared()
        {
            // A "/" in a path makes the item a child of the item named before it.
            var parent = RedPoint("RedPoint1");
            var first = RedPoint("RedPoint1/Item1");
            var second = RedPoint("RedPoint1/Item2");
            var other = RedPoint("RedPoint2");
            Assert.False(parent.redPoint.activeSelf);

            RedPointModule.Instance.SetRedPointActive("RedPoint1/Item1", true);
            RedPointModule.Instance.SetRedPointActive("RedPoint1/Item2", true);
            Assert.True(parent.redPoint.activeSelf);
            Assert.True(first.redPoint.activeSelf);
            Assert.False(other.redPoint.activeSelf);

            RedPointModule.Instance.SetRedPointActive("RedPoint1/Item1", false);
            // The parent stays lit while any of its children is still lit.
            Assert.True(parent.redPoint.activeSelf);
            RedPointModule.Instance.SetRedPointActive("RedPoint1/Item2", false);
            Assert.False(parent.redPoint.activeSelf);
            Assert.False(second.redPoint.activeSelf);
        }
    }
}
