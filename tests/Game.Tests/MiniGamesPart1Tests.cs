using System.Collections.Generic;
using PrineBex;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Mini-games, part 1: each game is built inactive as its scene would hold it, switched on, and
    /// played through its own handlers on the frame loop.
    /// </summary>
    public class MiniGamesPart1Tests : GameTest
    {
        /// <summary>
        /// Ids from every Event_UnlockGame raised during one test, in order. Each test instance
        /// starts with an empty list.
        /// </summary>
        readonly List<string> unlockEvents = new List<string>();

        public MiniGamesPart1Tests()
        {
            Services();
            LoadSave();
            // This name must match the event the games raise. If it does not, nothing is recorded
            // and every AssertUnlocked fails on the event check.
            Visitor.GameEvent.AddListener<string>("Event_UnlockGame", id => unlockEvents.Add(id));
        }

        /// <summary>
        /// Adds a named child holding a new T. SetParent with false keeps the child's local
        /// transform at identity, so positions asserted later are relative to the parent.
        /// </summary>
        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Makes count children named name0 to name(count − 1), in index order, for the state
        /// objects the games toggle. A count of 0 gives an empty array.
        /// </summary>
        static GameObject[] States(GameObject parent, string name, int count)
        {
            var states = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                states[i] = new GameObject(name + i);
                states[i].transform.SetParent(parent.transform, false);
            }
            return states;
        }

        /// <summary>
        /// Needs the unlock in the save and exactly one event, for this id. An unlock raised twice,
        /// or any other game's unlock, fails it.
        /// </summary>
        void AssertUnlocked(string gameId)
        {
            Assert.True(Visitor.GameSaveData.GameIsUnLock(gameId));
            Assert.Equal(new[] { gameId }, unlockEvents);
        }

        [Fact]
        public void C9SumGridColoursCellsByTheirFormulasAndUnlocksWhenAllHold()
        {
            var root = Inactive("C9");
            var game = root.AddComponent<C9MiniGame>();
            game.gameId = "C9";
            var cells = new C9ItemCell[3];
            for (int i = 0; i < cells.Length; i++)
            {
                var cell = Child<C9ItemCell>(root, "Cell" + i);
                // State 0 means none of the cell's formulas hold, 1 means some do, and 2 means all
                // do.
                cell.cellStates = States(cell.gameObject, "State", 3);
                // Four number objects, so a cell counts 0 to 3.
                cell.numItems = States(cell.gameObject, "Num", 4);
                cell.clickArea = Child<ClickArea>(cell.gameObject, "Click");
                cell.tweenScale = cell.gameObject.AddComponent<TweenScale>();
                cell.tweenScale.enabled = false;
                cells[i] = cell;
            }
            game.cells = cells;
            // cells[1] sits in both formulas. Solved, that is 1 + 2 = 3 and 2 + 2 = 4.
            game.calcFormulas = new[]
            {
                new C9CalcFormula { nodes = new[] { cells[0], cells[1] }, sum = 3 },
                new C9CalcFormula { nodes = new[] { cells[1], cells[2] }, sum = 4 },
            };
            root.SetActive(true);
            Frames(1);
            // Every cell opens showing number 0.
            Assert.True(cells[0].numItems[0].activeSelf);

            Click(cells[0].clickArea);
            Click(cells[1].clickArea);
            Click(cells[1].clickArea);
            // 1 + 2 holds, 2 + 0 does not: the shared cell shows "some", the others their own formula.
            Assert.True(cells[0].cellStates[2].activeSelf);
            Assert.True(cells[1].cellStates[1].activeSelf);
            Assert.True(cells[2].cellStates[0].activeSelf);
            Assert.False(game.IsUnlock);

            // Cell 2 reaches 2, so 2 + 2 = 4 and both formulas hold.
            Click(cells[2].clickArea);
            Click(cells[2].clickArea);
            AssertUnlocked("C9");
            Assert.True(cells[1].cellStates[2].activeSelf);

            // Once solved, clicks are refused.
            Click(cells[0].clickArea);
            // Cell 0 keeps the 1 it had.
            Assert.Equal(1, cells[0].CellNumber);
        }
        [Fact]
        public void C2DialsOpenAtTheirStartAndUnlockOnceEveryDialShowsItsCode()
        {
            var data = Skeleton(0.1f, "showed", "showing", "closed", "closing");
            var root = Inactive("C2");
            var game = root.AddComponent<C2MiniGame>();
            game.gameId = "C2";
            game.items = new List<C2GameItem>();
            for (int i = 0; i < 2; i++)
            {
                var item = Child<C2GameItem>(root, "Dial" + i);
                item.clickArea = Child<ClickArea>(item.gameObject, "Click");
                item.anims = new List<Spine.Unity.SkeletonAnimation>();
                // Four animation objects per dial, one per state, so a dial's index runs 0 to 3
                // and then wraps.
                for (int s = 0; s < 4; s++)
                {
                    var anim = Child<Spine.Unity.SkeletonAnimation>(item.gameObject, "State" + s);
                    anim.skeletonDataAsset = data;
                    item.anims.Add(anim);
                }
                (item.showedAnim, item.showingAnim, item.closedAnim, item.closingAnim) = ("showed", "showing", "closed", "closing");
                item.changeIndexDelayTime = 0.05f;
                game.items.Add(item);
            }
            // One start state and one code per dial, in the order of items. Dial 1 opens on state
            // 3 and must end on 0.
            game.initIndexs = new List<int> { 0, 3 };
            game.answersCode = new List<int> { 1, 0 };
            root.SetActive(true);
            Frames(1);
            Assert.Equal(0, game.items[0].CurrentIndex);
            // The dial opening on 3 shows it through its fourth animation.
            Assert.Equal("showed", game.items[1].anims[3].AnimationName);

            // Turning the first dial alone leaves the second off its code: not solved.
            Click(game.items[0].clickArea);
            Frames(20);
            Assert.Equal(1, game.items[0].CurrentIndex);
            Assert.False(game.IsUnlock);

            // The second dial wraps from 3 to 0; the check runs when its showing animation ends.
            Click(game.items[1].clickArea);
            Frames(2);
            Assert.Equal(0, game.items[1].CurrentIndex);
            Assert.False(game.IsUnlock);
            Frames(20);
            // The old state's animation closes and the new state's shows.
            Assert.Equal("closed", game.items[1].anims[3].AnimationName);
            Assert.Equal("showed", game.items[1].anims[0].AnimationName);
            AssertUnlocked("C2");
        }
        [Fact]
        public void C4TokensStepOrJumpForwardAndUnlockWhenFrogsAndToadsHaveSwapped()
        {
            // The token prefab the scene would hold: an inactive template with its tweens stopped.
            var prefab = Inactive("Token");
            var token = prefab.AddComponent<C4GameItem>();
            token.iconRender = Child<SpriteRenderer>(prefab, "Icon");
            token.icons = new[] { Sprite.Create(null, default, default), Sprite.Create(null, default, default) };
            token.moveTween = prefab.AddComponent<TweenPosition>();
            token.moveTween.duration = 0.05f;
            token.moveTween.enabled = false;
            token.scaleTween = prefab.AddComponent<TweenScale>();
            token.scaleTween.enabled = false;
            token.shakeItem = prefab.AddComponent<ShakeItem>();
            token.shakeItem.shakeItem = token.iconRender.transform;
            token.clickArea = Child<ClickArea>(prefab, "Click");

            var root = Inactive("C4");
            var game = root.AddComponent<C4MiniGame>();
            game.gameId = "C4";
            game.itemList = Child<C4ItemList>(root, "List");
            var list = game.itemList;
            list.game = game;
            list.prefab = prefab;
            list.column = 5;
            // Two greens on the left, the gap in column 2 and two reds on the right. Greens move
            // up the columns and reds move down.
            list.itemColors = new List<C4GameItem.ItemColor> { C4GameItem.ItemColor.Green, C4GameItem.ItemColor.Green, C4GameItem.ItemColor.None, C4GameItem.ItemColor.Red, C4GameItem.ItemColor.Red };
            // Entry i is the column the token starting at column i must reach: 0→3, 1→4, 3→0 and
            // 4→1, as the last moves below show. The gap's entry is 0.
            list.answerIndexs = new List<int> { 3, 4, 0, 0, 1 };
            list.itemOffsets = new List<float>();
            root.SetActive(true);
            // Replay builds the tokens from the lists. Only after it can they be looked up by
            // column.
            game.Replay();
            var g1 = list.GetGameObject(0, 0);
            var g2 = list.GetGameObject(1, 0);
            var r1 = list.GetGameObject(3, 0);
            var r2 = list.GetGameObject(4, 0);
            Assert.Null(list.GetGameObject(2, 0));

            // Checks both the grid index and the local position after the move, one unit per
            // column.
            void Move(C4GameItem item, int toColumn)
            {
                Click(item.clickArea);
                Frames(5);
                Assert.Equal(toColumn, item.CurrentIndex.IntX);
                Assert.Equal(new Vector3(toColumn, 0, 0), item.transform.localPosition);
            }
            // The eight-move swap uses single steps into the gap and jumps of two over one token
            // of the other colour.
            Move(g2, 2);
            // The red token at the end is blocked by two tokens: it shakes and stays.
            Click(r2.clickArea);
            Frames(5);
            Assert.Equal(4, r2.CurrentIndex.IntX);
            Assert.Same(r2, list.GetGameObject(4, 0));
            Move(r1, 1);
            Move(r2, 3);
            Move(g2, 4);
            Move(g1, 2);
            Move(r1, 0);
            // Seven moves in, green 1 and red 2 are still off their target columns.
            Assert.False(game.IsUnlock);
            Move(r2, 1);
            Move(g1, 3);
            AssertUnlocked("C4");
            // Solving switches a token's click area off.
            Assert.False(g1.clickArea.gameObject.activeSelf);
        }
        [Fact]
        public void C23WheelsTurnOnClickAndUnlockAtTheirCorrectItems()
        {
            var root = Inactive("C23_01");
            var game = root.AddComponent<C23MiniGame01>();
            game.gameId = "C23_01";
            game.nodes = new C23ItemNode01[2];
            for (int i = 0; i < 2; i++)
            {
                game.nodes[i] = Child<C23ItemNode01>(root, "Wheel" + i);
                game.nodes[i].items = States(game.nodes[i].gameObject, "Item", 3);
            }
            // One start entry serves both wheels.
            game.initialIndex = new[] { 2 };
            game.correctIndex = new[] { 1, 0 };
            root.SetActive(true);
            Frames(1);
            // Wheel 1 also opens on item 2, taken from the single start entry.
            Assert.True(game.nodes[1].items[2].activeSelf);

            // The first wheel wraps from 2 to 0, then reaches 1; the second is still off.
            game.OnClick(0);
            game.OnClick(0);
            Assert.True(game.nodes[0].items[1].activeSelf);
            Assert.False(game.nodes[0].items[0].activeSelf);
            Assert.False(game.IsUnlock);

            // Wheel 1 wraps from 2 to 0, its correct item, so both wheels now match.
            game.OnClick(1);
            AssertUnlocked("C23_01");
            // After the unlock this wheel no longer turns, and item 0 stays shown.
            game.OnClick(1);
            Assert.True(game.nodes[1].items[0].activeSelf);
        }

        [Fact]
        public void C23CalculatorRefusesIllFormedKeysAndUnlocksOnTheTypedAnswer()
        {
            var root = Inactive("C23_02");
            var game = root.AddComponent<C23MiniGame02>();
            game.gameId = "C23_02";
            game.answer = "(1+2)×3";
            game.inputText = Child<TMPro.TextMeshPro>(root, "Input");
            game.enterEffect = Child<EgoPlayTween>(root, "Enter");
            var failTween = game.enterEffect.gameObject.AddComponent<TweenScale>();
            // A failed Enter plays tween group 1 and a correct one plays group 2. Both start
            // disabled, so enabled shows which one was played.
            failTween.tweenGroup = 1;
            failTween.enabled = false;
            var successTween = game.enterEffect.gameObject.AddComponent<TweenPosition>();
            successTween.tweenGroup = 2;
            successTween.enabled = false;
            var keys = new Dictionary<char, C23ItemNode02>();
            foreach (var c in "()+×123")
            {
                var key = Child<C23ItemNode02>(root, "Key" + c);
                key.nodeChar = c;
                // Only digit keys are single-use. A typed digit switches its key off until a
                // backspace frees it.
                key.isSingleton = char.IsDigit(c);
                key.enableGo = States(key.gameObject, "On", 1)[0];
                key.disableGo = States(key.gameObject, "Off", 1)[0];
                keys[c] = key;
            }
            game.nodes = new List<C23ItemNode02>(keys.Values).ToArray();
            root.SetActive(true);
            Frames(1);

            void Type(string chars)
            {
                foreach (var c in chars) keys[c].OnClick();
            }
            // No leading operator, no digit after a digit; a used digit key switches off.
            Type("+12");
            Assert.Equal("1", game.inputText.text);
            Assert.True(keys['1'].disableGo.activeSelf);
            game.Enter();
            Assert.True(failTween.enabled);
            Assert.False(game.IsUnlock);

            // Backspace removes the last character and turns its digit key back on.
            game.Backspace();
            Assert.Equal("", game.inputText.text);
            Assert.True(keys['1'].enableGo.activeSelf);
            // After "(" no operator, after ")" no digit.
            Type("(+1+2)3×3");
            // Dropped here are the "+" after "(" and the first "3" after ")". Key 3 therefore
            // stays free for the last "3".
            Assert.Equal("(1+2)×3", game.inputText.text);
            game.Enter();
            Assert.True(successTween.enabled);
            AssertUnlocked("C23_02");
        }
        [Fact]
        public void C24ClockHandsFollowTheDragAroundAndUnlockWhenReleasedAtTheRightTime()
        {
            // Drag positions are points on the unit circle round the world origin, mapped to
            // screen through Camera.main.
            var camera = Camera.main;
            var root = Inactive("C24");
            var game = root.AddComponent<C24MiniGame>();
            game.gameId = "C24";
            (game.correctHour, game.correctMinute) = (3, 30);
            var clock = game.clockControl = Child<C24ClockDragControl>(root, "Clock");
            clock.hourStick = new GameObject("Hour").transform;
            clock.mimutesStick = new GameObject("Minutes").transform;
            (clock.defaultHour, clock.defaultMinutes) = (12, 0);
            root.SetActive(true);
            Frames(1);

            // The finger goes round the clock's centre in 45 degree steps, clockwise, from the given angle,
            // and stops half a minute further on, as minutes are whole.
            void Drag(float fromAngle, int steps)
            {
                // Angles run anticlockwise from +x, so 90 is twelve o'clock and a smaller angle is
                // further clockwise.
                PointerEventData At(float angle)
                {
                    var world = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
                    return new PointerEventData(null) { position = camera.WorldToScreenPoint(world) };
                }
                ExecuteEvents.Execute(clock.gameObject, At(fromAngle), ExecuteEvents.beginDragHandler);
                for (int i = 1; i <= steps; i++)
                    ExecuteEvents.Execute(clock.gameObject, At(fromAngle - 45 * i), ExecuteEvents.dragHandler);
                // At 6 degrees a minute, these 3 degrees are half a minute.
                ExecuteEvents.Execute(clock.gameObject, At(fromAngle - 45 * steps - 3), ExecuteEvents.dragHandler);
                ExecuteEvents.Execute(clock.gameObject, At(fromAngle - 45 * steps - 3), ExecuteEvents.endDragHandler);
            }
            // Three turns and a quarter: a quarter past three is not the answer.
            Drag(90, 26);
            Assert.Equal((3, 15), (clock.CurrentHour, clock.CurrentMinutes));
            // Local z grows anticlockwise. A quarter turn clockwise of twelve is 360 − 90 = 270.
            Assert.Equal(270f, clock.mimutesStick.localEulerAngles.z, 3);
            Assert.False(game.IsUnlock);

            // A second drag goes on from where the hands are.
            Drag(0, 2);
            Assert.Equal((3, 30), (clock.CurrentHour, clock.CurrentMinutes));
            // At 3:30 the hour hand is 3.5 × 30 = 105 degrees clockwise of twelve, so z = 360 −
            // 105 = 255.
            Assert.Equal(255f, clock.hourStick.localEulerAngles.z, 3);
            AssertUnlocked("C24");
            // Solving switches the drag control off.
            Assert.False(clock.enabled);
        }
        [Fact]
        public void UnlockGatesForwardByTheSaveAndUnlockFollowingIdsOnceTheirConditionsHold()
        {
            var root = Inactive("Gates");
            var unlockC2 = Child<UnlockGameTrigger>(root, "UnlockC2");
            unlockC2.gameIds = new List<string> { "C2" };
            var byProp = Child<UnlockGameIfHadProp>(root, "KeyOpensC4");
            (byProp.propId, byProp.unlockGameIds) = ("Key", new List<string> { "C4" });
            var byIds = Child<UnlockByGameIds>(root, "C2AndC4OpenC9");
            (byIds.gameIds, byIds.unlockGameIds) = (new List<string> { "C2", "C4" }, new List<string> { "C9" });
            var idGate = Child<TriggerByGameId>(root, "C9Gate");
            idGate.gameIds = new List<string> { "C9" };
            idGate.beforeTrigger = Child<TriggerObject>(root, "C9Before");
            idGate.afterTrigger = Child<TriggerObject>(root, "C9After");
            var propGate = Child<TriggerByHadProp>(root, "KeyGate");
            propGate.propId = new List<string> { "Key" };
            propGate.beforeTrigger = Child<TriggerObject>(root, "KeyBefore");
            propGate.afterTrigger = Child<TriggerObject>(root, "KeyAfter");
            root.SetActive(true);
            Frames(1);

            // Nothing is unlocked and no key is held yet, so both gates forward to their before
            // triggers.
            idGate.TurnOn();
            propGate.TurnOn();
            Assert.True(idGate.beforeTrigger.IsTurnOn);
            Assert.True(propGate.beforeTrigger.IsTurnOn);
            Assert.False(idGate.afterTrigger.IsTurnOn || propGate.afterTrigger.IsTurnOn);

            // C2 alone does not open C9; the key opens C4, and with both C9 follows.
            unlockC2.TurnOn();
            Assert.False(Visitor.GameSaveData.GameIsUnLock("C9"));
            // The key unlocks C4 and then C9 within this one call, since C2 is already open. No
            // frame passes before the event check.
            Visitor.GameSaveData.AddProp("Key");
            Assert.Equal(new[] { "C2", "C4", "C9" }, unlockEvents);

            // Switched off and on, the gates choose again now that C9 is unlocked and the key is
            // held.
            idGate.TurnOff();
            idGate.TurnOn();
            propGate.TurnOff();
            propGate.TurnOn();
            Assert.True(idGate.afterTrigger.IsTurnOn);
            Assert.True(propGate.afterTrigger.IsTurnOn);
        }
        [Fact]
        public void MiniGameTipsShowTheLocalizedTipAfterOpeningAndCloseAfterTheirDuration()
        {
            Visitor.Localization.Init(LanguageId.English);
            // With tips switched off in the settings the tip button hides itself.
            var off = Inactive("TipsOff").AddComponent<MiniGameTips>();
            off.gameObject.SetActive(true);
            Assert.False(off.gameObject.activeSelf);

            // Set after the first tips object hid itself, so only the second one is shown.
            Visitor.UserData.IsOpenMiniGameTips = true;
            var root = Inactive("Tips");
            var tips = root.AddComponent<MiniGameTips>();
            (tips.tipsId, tips.duration) = ("Achievement_C2_Lock", 0.5f);
            var content = tips.content = Child<MiniGameTipsContent>(root, "Content");
            (content.individualCharWidth, content.maxWidth) = (10, 200);
            var effect = content.tipsEffectPlay = Child<EgoPlayTween>(content.gameObject, "Effect");
            effect.includeChildren = true;
            // The label and the frame need RectTransforms, because their widths are tweened and
            // read through sizeDelta.
            var label = new GameObject("Label", typeof(RectTransform));
            label.transform.SetParent(effect.transform, false);
            var text = label.AddComponent<TMPro.TextMeshPro>();
            content.tipsLabel = label.AddComponent<LocalizationLabel>();
            content.tweenTextWidth = label.AddComponent<TweenWidth>();
            var frame = new GameObject("Frame", typeof(RectTransform));
            frame.transform.SetParent(effect.transform, false);
            content.tweenFrameWidth = frame.AddComponent<MiniGameTipsTweenFrame>();
            content.tweenRightHandPos = Child<TweenPosition>(effect.gameObject, "RightHand");
            // Every tweener under the effect is shortened and left disabled until played.
            foreach (var tween in effect.GetComponentsInChildren<EgoTweener>(true))
                (tween.duration, tween.enabled) = (0.1f, false);
            root.SetActive(true);
            Frames(1);

            tips.Click();
            Frames(2);
            // The text is not set by the click itself but some frames later.
            Assert.Equal("", text.text);
            Frames(10);
            // "Solve the first puzzle." is 23 characters: 230 units, capped at 200, the frame one past it.
            Assert.Equal("Solve the first puzzle.", text.text);
            Assert.Equal(201f, ((RectTransform)frame.transform).sizeDelta.x);
            Assert.Equal(201f, content.tweenRightHandPos.transform.localPosition.x);

            // Left past its duration, the tip clears its text, and then its frame shrinks back to
            // 0 width.
            Frames(30);
            Assert.True(string.IsNullOrEmpty(text.text));
            Frames(10);
            Assert.Equal(0f, ((RectTransform)frame.transform).sizeDelta.x);
        }

        [Fact]
        public void HintOpensOnItsControlAreaTakesFocusAndClosesAfterItsDelay()
        {
            var root = Inactive("Hint");
            var hint = root.AddComponent<HintTipItem>();
            hint.controlArea = Child<ControlArea>(root, "Area");
            var anim = Child<Spine.Unity.SkeletonAnimation>(root, "Anim");
            anim.skeletonDataAsset = Skeleton(0.1f, "idle", "open", "opened", "close");
            // The names are given in the order the hint plays them: idle, open, opened while
            // shown, then close.
            hint.hintAnim = new SkAnimData { spineTarget = anim, anims = new[] { "idle", "open", "opened", "close" } };
            hint.closeDelay = 0.5f;
            root.SetActive(true);
            Frames(1);
            Assert.Equal("idle", anim.AnimationName);

            Click(hint.controlArea);
            Assert.Equal("open", anim.AnimationName);
            // Opening takes Visitor.Focus, and closing gives it back.
            Assert.Same(hint, Visitor.Focus.Current);
            Frames(10);
            Assert.Equal("opened", anim.AnimationName);
            // A second trigger while open does not restart it.
            Click(hint.controlArea);
            Assert.Equal("opened", anim.AnimationName);

            // After closeDelay the hint closes by itself and then returns to idle.
            Frames(30);
            Assert.Equal("close", anim.AnimationName);
            Frames(10);
            Assert.Equal("idle", anim.AnimationName);
            Assert.Null(Visitor.Focus.Current);
        }
    }
}
