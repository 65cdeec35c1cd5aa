using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using Xunit;

namespace Game.Tests
{
    /// <summary>C19 numberlink, the Klotski pill tramcar and the F0A one-stroke path, played through their drag areas.</summary>
    public class MiniGamesPart3Tests : GameTest
    {
        /// <summary>
        /// Holder for the templates that lists and line drawers copy; it stays inactive, so the
        /// templates never run.
        /// </summary>
        readonly Transform prefabs;

        public MiniGamesPart3Tests()
        {
            Services();
            // Templates live under an inactive holder, as prefab assets stay out of the scene.
            prefabs = Inactive("Prefabs").transform;
            LoadSave();
        }

        static GameObject Make(string name, Transform parent)
        {
            var go = new GameObject(name);
            // Passing false keeps the new object's local position at zero under its parent instead
            // of keeping its world position.
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Shorthand for a new child object holding one component of type T.
        /// </summary>
        static T Add<T>(string name, Transform parent) where T : Component => Make(name, parent).AddComponent<T>();

        /// <summary>
        /// Both test boards sit on the same grid. A 3x2 box offset by (1,-0.5) spans x -0.5..2.5
        /// and y -1.5..0.5, so cell (x,y) is centred at world (x,-y). For example, cell (1,1) is at
        /// (1,-1).
        /// </summary>
        static BoxCollider2D Box(Component area, Vector2 size, Vector2 offset)
        {
            var box = area.gameObject.AddComponent<BoxCollider2D>();
            box.size = size;
            box.offset = offset;
            return box;
        }

        /// <summary>
        /// Pointer events carry screen positions, so world points go through the main camera first.
        /// </summary>
        static Vector2 Screen(Vector2 world) => Camera.main.WorldToScreenPoint(world);

        /// <summary>A left press and drag through the given world points, then release, as the event system sends them.</summary>
        static void Drag(Component area, params Vector2[] path)
        {
            // pressPosition matches the first point so handlers that measure from the press see a
            // zero offset at the start.
            var data = new PointerEventData(EventSystem.current) { position = Screen(path[0]), pressPosition = Screen(path[0]) };
            ExecuteEvents.Execute(area.gameObject, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(area.gameObject, data, ExecuteEvents.beginDragHandler);
            for (int i = 1; i < path.Length; i++)
            {
                // The delta is taken before the position is overwritten; in the other order every
                // delta would be zero.
                data.delta = Screen(path[i]) - data.position;
                data.position = Screen(path[i]);
                ExecuteEvents.Execute(area.gameObject, data, ExecuteEvents.dragHandler);
            }
            // The gesture ends with endDrag only; no pointerUp is sent.
            ExecuteEvents.Execute(area.gameObject, data, ExecuteEvents.endDragHandler);
        }

        /// <summary>
        /// Sends only pointerDown, with a chosen button. Drag leaves the button at its default,
        /// Left.
        /// </summary>
        static void Press(Component area, Vector2 world, PointerEventData.InputButton button)
        {
            var data = new PointerEventData(EventSystem.current) { position = Screen(world), button = button };
            ExecuteEvents.Execute(area.gameObject, data, ExecuteEvents.pointerDownHandler);
        }

        static EgoPlayTween Effect(string name, Transform parent)
        {
            var effect = Add<EgoPlayTween>(name, parent);
            // A short scale tween, so the effect ends soon after it plays.
            effect.gameObject.AddComponent<TweenScale>().duration = 0.1f;
            return effect;
        }

        #region C19

        // 3x2 board, (2,1) missing: A (red, 3) at (0,0) and (2,0), B (blue, 2) at (0,1) and (1,1).
        C19MiniGame BuildC19(List<C19GamePart.Head> heads = null)
        {
            // The root starts inactive so every field is set before the components wake on
            // SetActive(true).
            var root = Inactive("C19");
            var game = root.AddComponent<C19MiniGame>();
            game.gameId = "C19";
            game.colorStates = new C19MiniGame.ColorState[0];
            game.unselectedClick = Add<ClickArea>("Unselect", root.transform);
            game.unselectedClick.gameObject.SetActive(false);
            game.drag = Add<C19Drag>("Drag", root.transform);
            // The tests send events straight to the drag object, so no raycast needs this
            // collider.
            Box(game.drag, new Vector2(3, 2), new Vector2(1, -0.5f)).enabled = false;
            game.unlockEffect = Effect("UnlockEffect", root.transform);

            var item = Add<C19Item>("Item", prefabs);
            item.view = Make("View", item.transform).transform;
            var views = new SpriteRenderer[5];
            for (int i = 0; i < views.Length; i++) views[i] = Add<SpriteRenderer>("R" + i, item.view);
            item.normalHead = views[0];
            item.normalLine = views[1];
            item.completedHead = views[2];
            item.completedLine = views[3];
            item.numberRenderer = views[4];
            item.renderers = views;
            item.numberSprites = new Sprite[10];

            // The part is itself an effect; effectTween is the EgoPlayTween that Effect added.
            var part = Effect("Part", root.transform).gameObject.AddComponent<C19GamePart>();
            part.effectTween = part.GetComponent<EgoPlayTween>();
            part.focusClick = Box(part, new Vector2(3, 2), new Vector2(1, -0.5f));
            part.group = part.gameObject.AddComponent<SortingGroup>();
            part.heads = heads ?? new List<C19GamePart.Head>
            {
                new C19GamePart.Head { x = 0, y = 0, type = C19MiniGame.ColorType.Red1, number = 3 },
                new C19GamePart.Head { x = 2, y = 0, type = C19MiniGame.ColorType.Red1, number = 3 },
                new C19GamePart.Head { x = 0, y = 1, type = C19MiniGame.ColorType.Blue1, number = 2 },
                new C19GamePart.Head { x = 1, y = 1, type = C19MiniGame.ColorType.Blue1, number = 2 },
            };
            part.list = Add<C19List>("List", part.transform);
            part.list.prefab = item.gameObject;
            part.list.column = 3;
            part.list.row = 2;
            // The states are row-major, index y * column + x. The false entry is index 5 = 1 * 3 +
            // 2, the missing cell (2,1).
            part.list.state = new[] { true, true, true, true, true, false };
            game.gameParts = new[] { part };

            root.SetActive(true);
            // Gives the list time to build its cell instances before the test reads them.
            Frames(2);
            return game;
        }

        /// <summary>
        /// Instances is indexed [x, y], matching the head coordinates.
        /// </summary>
        static C19Item Cell(C19MiniGame game, int x, int y) => game.gameParts[0].list.Instances[x, y];

        [Fact]
        public void C19LinesJoinMatchingHeadsKeepTheirProgressAcrossOpeningsAndAFullBoardUnlocks()
        {
            var game = BuildC19();
            game.SelectPart(0);
            // Cell (0,1) to (1,1) joins the blue pair.
            Drag(game.drag, new Vector2(0, -1), new Vector2(1, -1));
            // Red starts at (0,0) and stops on (1,0), which is numbered 2, the second cell from
            // that head.
            Drag(game.drag, new Vector2(0, 0), new Vector2(1, 0));
            Assert.True(Cell(game, 1, 1).IsCompleted);
            Assert.Equal(2, Cell(game, 1, 0).Number);

            // Closing saves the lines; a new game object opened later draws them again.
            game.gameObject.SetActive(false);
            // Destroy waits until the end of the frame. The deactivation above closes the game at
            // once, so the lines are saved before the rebuild loads them.
            Object.Destroy(game.gameObject);
            game = BuildC19();
            Assert.True(Cell(game, 0, 1).IsCompleted);
            Assert.Equal(2, Cell(game, 1, 0).Number);
            // Red still ends open on (1,0), so the board is not full.
            Assert.False(game.IsUnlock);

            game.SelectPart(0);
            // The drag starts on red's open end and reaches the other red head.
            Drag(game.drag, new Vector2(1, 0), new Vector2(2, 0));
            // The unlock is read only after these frames.
            Frames(30);

            Assert.True(Cell(game, 2, 0).IsCompleted);
            Assert.True(game.IsUnlock);
        }

        [Fact]
        public void C19CutsALineDraggedBackRefusesAnotherColourAndBreaksACompletedLineAtItsHead()
        {
            var game = BuildC19();
            game.SelectPart(0);

            // Out to (1,0) and back to the head cuts the cell again, leaving it with number 0.
            Drag(game.drag, new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 0));
            Assert.Equal(0, Cell(game, 1, 0).Number);

            Drag(game.drag, new Vector2(0, -1), new Vector2(1, -1));
            // Red's last step lands on (1,1), held by the completed blue line. It is refused, so
            // red stays open at (1,0).
            Drag(game.drag, new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, -1));
            Assert.False(Cell(game, 1, 0).IsCompleted);
            Assert.Equal(2, Cell(game, 1, 0).Number);

            // A drag that starts on a completed line's head breaks the whole line, not just the
            // cell it enters.
            Drag(game.drag, new Vector2(1, -1), new Vector2(0, -1));
            Assert.False(Cell(game, 0, 1).IsCompleted);
            Assert.False(Cell(game, 1, 1).IsCompleted);
        }

        [Fact]
        public void C19ALineBrokenAtItsFirstHeadAndRedrawnKeepsItsNumbersFromTheOtherHeadOnReopening()
        {
            // One red pair (5) at (1,1) and (2,0), joined around the board from (1,1), then broken there.
            var heads = new List<C19GamePart.Head>
            {
                new C19GamePart.Head { x = 1, y = 1, type = C19MiniGame.ColorType.Red1, number = 5 },
                new C19GamePart.Head { x = 2, y = 0, type = C19MiniGame.ColorType.Red1, number = 5 },
            };
            var game = BuildC19(heads);
            game.SelectPart(0);
            // The path runs (1,1), (0,1), (0,0), (1,0), (2,0), joining the pair around the missing
            // cell.
            Drag(game.drag, new Vector2(1, -1), new Vector2(0, -1), new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0));
            Assert.True(Cell(game, 0, 1).IsCompleted);
            // Restarting at head (1,1) and stepping back onto (0,1) leaves (1,1) outside the line.
            Drag(game.drag, new Vector2(1, -1), new Vector2(0, -1), new Vector2(0, 0), new Vector2(0, -1));
            Assert.False(Cell(game, 0, 1).IsCompleted);
            for (int time = 0; time < 2; time++)
            {
                // The numbers count from head (2,0): (1,0) is second, (0,0) third, (0,1) fourth.
                // The first pass checks the live game, the second the reopened one.
                Assert.Equal(new[] { 2, 3, 4 }, new[] { Cell(game, 1, 0).Number, Cell(game, 0, 0).Number, Cell(game, 0, 1).Number });
                game.gameObject.SetActive(false);
                Object.Destroy(game.gameObject);
                game = BuildC19(heads);
            }
        }

        #endregion

        #region Klotski

        // 3x3 grid with an obstacle at (1,0); one line on (2,1)-(2,2); the tramcar starts on (0,2)-(1,2) and exits at (2,2).
        KlotskiMiniGame BuildKlotski()
        {
            var root = Inactive("Klotski");
            var game = root.AddComponent<KlotskiMiniGame>();
            game.gameId = "Klotski";
            // Per the board comment, the tramcar covers (0,2)-(1,2); this position is its (1,2)
            // end.
            game.pillStartPos = new Vector2(1, 2);
            game.pillExitPos = new Vector2(2, 2);
            game.unLockEffect = Add<EgoPlayTween>("UnlockEffect", root.transform);
            game.pillTramcar = Add<KlotskiPillTramcar>("Tramcar", root.transform);
            game.dragArea = Add<KlotskiDragArea>("DragArea", root.transform);
            // A 3x3 box offset by (1,-1) puts cell (x,y) at world (x,-y), as on the C19 board.
            Box(game.dragArea, new Vector2(3, 3), new Vector2(1, -1));

            var path = Add<KlotskiPath>("Path", prefabs);
            path.obstacle = Make("Obstacle", path.transform);
            path.anchorRoot = Make("Anchor", path.transform).transform;
            game.pathList = Add<KlotskiPathList>("Paths", root.transform);
            game.pathList.prefab = path.gameObject;
            game.pathList.column = 3;
            game.pathList.row = 3;

            game.data = Add<KlotskiMiniGameData>("Data", root.transform);
            // Row-major like the C19 list: index 1 is (1,0), the obstacle.
            game.data.pathStates = new List<bool> { true, false, true, true, true, true, true, true, true };
            game.data.Lines.Add(new KlotskiLine { points = new[] { new Vector2(2, 1), new Vector2(2, 2) } });

            var node = Add<KlotskiLineNode>("Node", prefabs);
            node.headGo = Make("Head", node.transform);
            node.segment = Make("Segment", node.transform).transform;
            game.lineNodePrefab = node.gameObject;
            game.lineNodeParent = Make("Lines", root.transform).transform;

            root.SetActive(true);
            Frames(2);
            return game;
        }

        [Fact]
        public void KlotskiChainsFollowTheirDraggedEndAroundObstaclesUntilTheTramcarReachesTheExit()
        {
            var game = BuildKlotski();
            var nodes = game.lineNodeParent.GetComponentsInChildren<KlotskiLineNode>();
            // The node at the line's first point, (2,1), is the second child.
            KlotskiLineNode tail = nodes[1], head = nodes[0];
            Assert.Equal(new EgoPoint2(2, 1), tail.Index);

            // Cell (2,2) is still taken by the line, so the tramcar stays and (0,2) keeps it.
            Drag(game.dragArea, new Vector2(1, -2), new Vector2(1.5f, -2));
            Assert.Same(game.pillTramcar, game.pathList.GetGameObject(0, 2).inItem);

            // Dragging the end at (2,1) up to (2,0) pulls the other node onto (2,1), which frees
            // (2,2).
            Drag(game.dragArea, new Vector2(2, -1), new Vector2(2, 0));
            Assert.Equal(new EgoPoint2(2, 0), tail.Index);
            Assert.Equal(new EgoPoint2(2, 1), head.Index);

            // (1,0) is the obstacle, so the chain does not move.
            Drag(game.dragArea, new Vector2(2, 0), new Vector2(1, 0));
            Assert.Equal(new EgoPoint2(2, 0), tail.Index);
            Assert.False(game.IsUnlock);

            // Half a cell of drag is enough to move the tramcar one cell onto the exit.
            Drag(game.dragArea, new Vector2(1, -2), new Vector2(1.5f, -2));
            Assert.Same(game.pillTramcar, game.pathList.GetGameObject(2, 2).inItem);
            Assert.True(game.IsUnlock);
        }

        #endregion

        #region F0A

        // 3x2 board: the head at (0,0), a disabled cell at (1,1), the rest empty.
        GameF0A BuildF0A()
        {
            var root = Inactive("F0A");
            var game = root.AddComponent<GameF0A>();
            var full = StateF0A.ItemType.full;
            var empty = StateF0A.ItemType.empty;
            // Row-major again: index 0 is the head (0,0), and index 4 is (1,1), the disabled cell.
            game.cfgs = new[] { new GameF0A.Cfg { itemTypes = new[] { full, empty, empty, empty, StateF0A.ItemType.disable, empty } } };

            var cell = Add<StateF0A>("Cell", prefabs);
            cell.child = Make("Child", cell.transform);
            cell.bg = Make("Bg", cell.transform);
            cell.lightItem = Make("Light", cell.transform);
            game.itemList = Add<ItemListF0A>("Items", root.transform);
            game.itemList.prefab = cell.gameObject;
            game.itemList.column = 3;
            game.itemList.row = 2;

            game.drawLine = Add<DrawLine>("Lines", root.transform);
            game.drawLine.linePrefab = Add<SpriteRenderer>("Line", prefabs);
            game.dragArea = Add<DragAreaF0A>("DragArea", root.transform);
            game.dragArea.game = game;
            Box(game.dragArea, new Vector2(3, 2), new Vector2(1, -0.5f));

            root.SetActive(true);
            Frames(1);
            return game;
        }

        [Fact]
        public void F0APathGrowsFromTheHeadIntoEmptyNeighboursAndTrimsBackWhereItTouchesItself()
        {
            var game = BuildF0A();
            StateF0A.ItemType Type(int x, int y) => game.itemList.GetSelctItem(x, y).itemType;

            // A right press is ignored.
            Press(game.dragArea, new Vector2(1, 0), PointerEventData.InputButton.Right);
            Assert.Equal(StateF0A.ItemType.empty, Type(1, 0));

            Press(game.dragArea, new Vector2(1, 0), PointerEventData.InputButton.Left);
            // The path goes (1,0), (2,0), (2,1). The step onto disabled (1,1) is refused, and
            // (0,1) does not touch the path's end (2,1).
            Drag(game.dragArea, new Vector2(1, 0), new Vector2(2, 0), new Vector2(2, -1), new Vector2(1, -1), new Vector2(0, -1));
            Assert.Equal(StateF0A.ItemType.full, Type(2, 1));
            Assert.Equal(StateF0A.ItemType.disable, Type(1, 1));
            Assert.Equal(StateF0A.ItemType.empty, Type(0, 1));
            Frames(1);
            // The three drawn segments are (0,0)-(1,0), (1,0)-(2,0) and (2,0)-(2,1).
            Assert.Equal(3, game.drawLine.transform.childCount);

            // Touching (1,0), already on the path, trims everything after it.
            Drag(game.dragArea, new Vector2(2, -1), new Vector2(1, 0));
            Assert.Equal(StateF0A.ItemType.full, Type(1, 0));
            Assert.Equal(StateF0A.ItemType.empty, Type(2, 0));
            Assert.Equal(StateF0A.ItemType.empty, Type(2, 1));
            Frames(1);
            // Only the (0,0)-(1,0) segment is left.
            Assert.Equal(1, game.drawLine.transform.childCount);
        }

        #endregion
    }
}
