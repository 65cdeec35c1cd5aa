using System.Collections.Generic;
using System.Linq;
using PrineBex;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bag and its props, picking pills, and the diary window.</summary>
    public class BagAndDiaryTests : GameTest
    {
        readonly Transform canvas;

        public BagAndDiaryTests()
        {
            // The boot scene's canvas, whose world units are screen pixels.
            Services();
            canvas = Visitor.Adaption.RootCanvas.transform;
            // What a successful login does with the save and the language.
            LoadSave();
            Visitor.Localization.Init(LanguageId.English, LanguageId.None, LanguageId.English);
            Frames(2);
        }

        static GameObject UI(string name, Transform parent, params System.Type[] components)
        {
            var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
            // worldPositionStays is false, so local positions set later are relative to the
            // parent.
            go.transform.SetParent(parent, false);
            return go;
        }

        static T UI<T>(string name, Transform parent) where T : Component => UI(name, parent, typeof(T)).GetComponent<T>();

        static EgoPlayTween PlayTween(GameObject go, EgoTweener tweener)
        {
            tweener.duration = 0.1f;
            tweener.enabled = false;
            var play = go.AddComponent<EgoPlayTween>();
            // The tweener is disabled until played. Playing enables it, and it is disabled again
            // once played in reverse.
            play.ifDisabledOnPlay = EgoPlayTween.EnableCondition.EnableThenPlay;
            play.disableWhenFinished = EgoPlayTween.DisableCondition.DisableAfterReverse;
            return play;
        }

        /// <summary>The game scene's bag bar and ObjectControl, with the fields the scene sets.</summary>
        BagControl BuildBag()
        {
            var scene = UI("GameUI", canvas);
            // The scene is inactive while it is wired, so ObjectControl and BagControl first run
            // with every field set, at activation below.
            scene.SetActive(false);
            var objectControl = scene.AddComponent<ObjectControl>();
            objectControl.uiEffectParent = UI("UIEffects", scene.transform).transform;
            objectControl.keyIconDatas = new List<KeyIconData>();

            var bag = scene.AddComponent<BagControl>();
            var bar = UI("Bar", scene.transform);
            bag.bagTweenPos = bar.AddComponent<TweenAnchoredPosition>();
            bag.bagTween = PlayTween(bar, bag.bagTweenPos);
            bag.bagTween.AddOnFinished(bag.BagTweenComplete);
            bag.propContainer = UI("Props", bar.transform).transform;
            bag.propGrid = (RectTransform)bag.propContainer;
            bag.bgText = UI<Image>("BgText", bar.transform);
            bag.pageBtnRect = (RectTransform)UI("PageBtns", bar.transform).transform;
            bag.pagePreviousBtn = UI<Button>("Previous", bag.pageBtnRect);
            bag.pageNextBtn = UI<Button>("Next", bag.pageBtnRect);
            bag.dragParent = UI("Drag", scene.transform).transform;
            bag.leftTop = UI("LeftTop", bag.dragParent).transform;
            // The drag area spans x −300 to 300 and y −200 to 200 around the drag parent.
            bag.leftTop.localPosition = new Vector3(-300, 200);
            bag.rightBottom = UI("RightBottom", bag.dragParent).transform;
            bag.rightBottom.localPosition = new Vector3(300, -200);
            bag.bagBtn = UI<Image>("BagBtn", scene.transform);
            bag.bagBtnSps = new[] { new Sprite(), new Sprite() };
            bag.effectFlyToAnchor = bag.bagBtn.transform;
            bag.shakeTween = bag.bagBtn.gameObject.AddComponent<TweenRotation>();
            bag.shakeTween.enabled = false;
            bag.darkObj = UI("Dark", scene.transform);
            bag.propNameLabel = UI("PropName", scene.transform, typeof(TextMeshProUGUI), typeof(LocalizationLabel)).GetComponent<LocalizationLabel>();
            bag.propNameTween = PlayTween(bag.propNameLabel.gameObject, bag.propNameLabel.gameObject.AddComponent<TweenAlpha>());
            bag.notClickScene = new string[0];
            // Two props per page: three props make pages [Key, Lamp] and [Map].
            bag.maxPagePropCount = 2;

            var item = UI("PropItem", scene.transform, typeof(Image));
            // The item and effect prefabs are kept inactive.
            item.SetActive(false);
            var propItem = item.AddComponent<BagPropItem>();
            propItem.icon = item.GetComponent<Image>();
            propItem.hoverObj = UI("Hover", item.transform);
            bag.propPrefab = item;

            var effect = UI("PropEffect", scene.transform, typeof(Image));
            effect.SetActive(false);
            effect.AddComponent<CollectPropEffect>().icon = effect.GetComponent<Image>();
            bag.propEffectPrefab = effect;

            scene.SetActive(true);
            return bag;
        }

        static Prop ScenePropOf(string propId)
        {
            var go = Inactive(propId);
            var prop = go.AddComponent<Prop>();
            prop.propId = propId;
            prop.propType = Prop.PropType.sceneProp;
            prop.view = new GameObject("View");
            prop.view.transform.SetParent(go.transform);
            go.SetActive(true);
            return prop;
        }

        /// <summary>The props on the bag's page, in the order of their items (named by their index on the page).</summary>
        static string[] ShownProps(BagControl bag)
            => bag.propContainer.GetComponentsInChildren<BagPropItem>().OrderBy(i => i.name).Select(i => i.PropId).ToArray();

        [Fact]
        public void CollectedPropsFlyIntoTheOpenBagWhichPagesThroughThemWithTheirNames()
        {
            var bag = BuildBag();
            Visitor.GameState.ShowBag(true);
            Frames(10);
            Assert.True(bag.IsBagShow);
            Assert.Empty(ShownProps(bag));

            var key = ScenePropOf("Prop_Key");
            key.PickProp();
            ScenePropOf("Prop_Lamp").PickProp();
            ScenePropOf("Prop_Map").PickProp();
            Assert.False(key.view.activeSelf);
            Assert.Equal(new[] { "Prop_Key", "Prop_Lamp", "Prop_Map" }, Visitor.GameSaveData.CurrentData.collectProps);
            // The bag takes them in when their fly-in effects land.
            Assert.Empty(ShownProps(bag));
            // 40 frames let the fly-in effects land.
            Frames(40);

            Assert.Equal(new[] { "Prop_Key", "Prop_Lamp" }, ShownProps(bag));
            Assert.True(bag.pageBtnRect.gameObject.activeSelf);
            // The label is in English because Localization was initialised with English.
            Assert.Equal("Key", bag.propNameLabel.GetComponent<TMP_Text>().text);

            bag.pageNextBtn.onClick.Invoke();
            Assert.Equal(new[] { "Prop_Map" }, ShownProps(bag));
            // Next on the last page wraps to the first.
            bag.pageNextBtn.onClick.Invoke();
            Assert.Equal(new[] { "Prop_Key", "Prop_Lamp" }, ShownProps(bag));

            // Using the last page's only prop turns back to the page before.
            bag.pageNextBtn.onClick.Invoke();
            Visitor.GameSaveData.DeleteProp("Prop_Map");
            Assert.Equal(new[] { "Prop_Key", "Prop_Lamp" }, ShownProps(bag));
            // With two props left, one page holds them all, so the page buttons hide.
            Assert.False(bag.pageBtnRect.gameObject.activeSelf);
        }

        [Fact]
        public void PadConfirmDragsTheSelectedPropInsideTheAllowedAreaAndBackIntoTheBag()
        {
            Visitor.GameSaveData.AddProp("Prop_Key");
            var bag = BuildBag();
            Visitor.GameState.ShowBag(true);
            Frames(10);
            var item = bag.propContainer.GetComponentInChildren<BagPropItem>();
            var pad = Visitor.Focus.Current;
            // The open bag takes the controller focus.
            Assert.Same(bag, pad);

            pad.OnControllerPress(ButtonType.confirm);
            Assert.True(item.IsDraging);
            Assert.Same(bag.dragParent, item.transform.parent);
            // 100 moves of (1, 1) are clamped at the area's corner, x 300 from rightBottom and y
            // 200 from leftTop.
            for (int i = 0; i < 100; i++) pad.OnControllerMove(1, 1);
            Assert.Equal(new Vector3(300, 200), item.CurrentDragPos);

            // Closing is refused while the prop is dragged; confirm drops it back into the bag.
            pad.OnControllerPress(ButtonType.bag);
            Assert.True(bag.IsBagShow);
            pad.OnControllerPress(ButtonType.confirm);
            Assert.False(item.IsDraging);
            Assert.Same(bag.propContainer, item.transform.parent);
        }

        [Fact]
        public void PickingAPillAddsItToTheSave()
        {
            BuildBag();
            var go = Inactive("Pill");
            var pill = go.AddComponent<PillItem>();
            pill.pillId = "1";
            pill.iconRender = go.AddComponent<SpriteRenderer>();
            pill.pickAnchor = go.transform;
            pill.view = new GameObject("View");
            go.SetActive(true);

            pill.PickPill();

            Assert.True(Visitor.GameSaveData.IsPillGot("1"));
            Assert.Equal(1, Visitor.GameSaveData.UnusedPillCount);
            Assert.False(pill.view.activeSelf);
        }

        /// <summary>
        /// The root canvas's world units are screen pixels, so a world position is also a screen
        /// position.
        /// </summary>
        static Vector2 ScreenPos(Component c) => c.transform.position;

        [Fact]
        public void APillDraggedIntoTheBugUnlocksItsPagesAndWithNoPillLeftTheBugTakesNone()
        {
            Visitor.GameSaveData.GetOnePill("1");
            Visitor.Window.Open(DiaryWindow.Instance);
            Frames(5);
            var diary = DiaryWindow.Instance.Asset.GetComponent<DiaryWindow>();
            var pages = diary.pageContent.transform;
            Assert.True(pages.GetChild(0).gameObject.activeSelf);
            Assert.Equal("1", diary.pageLeftText.text);

            // Next is blocked by the bug on the last unlocked page.
            EventSystem.SimulateClick(ScreenPos(diary.nextPageBtn));
            Frames(40);
            Assert.True(pages.GetChild(0).gameObject.activeSelf);

            var pill = diary.pillItems[0];
            Vector2 from = ScreenPos(pill), to = ScreenPos(diary.pillUseArea);
            // Press on the pill, move 30 px off it, then move to the use area and release there.
            EventSystem.SimulatePointer(from, true);
            EventSystem.SimulatePointer(from + new Vector2(30, 0), true);
            EventSystem.SimulatePointer(to, true);
            EventSystem.SimulatePointer(to, false);
            Assert.Equal(1, Visitor.GameSaveData.UsedPillCount);
            // One pill unlocks pages 1 and 2.
            Assert.Equal(new[] { "1", "2" }, Visitor.GameSaveData.UnlockedDiaryPages);
            Frames(40);

            EventSystem.SimulateClick(ScreenPos(diary.nextPageBtn));
            Frames(40);
            Assert.False(pages.GetChild(0).gameObject.activeSelf);
            Assert.True(pages.GetChild(1).gameObject.activeSelf);
            // Two pages show at a time, so after the first pair the left page is 3.
            Assert.Equal("3", diary.pageLeftText.text);

            // No unused pill is left, so the red pill changes neither the used count nor the
            // unlocked pages.
            diary.redPillItem.UsePill(true);
            Frames(40);
            Assert.Equal(1, Visitor.GameSaveData.UsedPillCount);
            Assert.Equal(2, Visitor.GameSaveData.DiaryUnlockedPagesCount);
        }
    }
}
