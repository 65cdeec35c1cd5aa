using System.Collections.Generic;
using System.Reflection;
using PrineBex;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini-games, part 2: each game is built as its scene would hold it, opened, and played through its own click handlers on the frame loop.</summary>
    public class MiniGamesPart2Tests : GameTest
    {
        public MiniGamesPart2Tests()
        {
            Services();
            LoadSave();
        }

        /// <summary>
        /// Adds a plain named child. SetParent with false keeps its local transform at identity.
        /// </summary>
        static GameObject Child(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>The scene's inspector sets these private serialized fields.</summary>
        static void SetField(object target, string field, object value)
            => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>A tweener as placed in a scene: still until played.</summary>
        static T Tween<T>(GameObject go, float duration) where T : EgoTweener
        {
            var tween = go.AddComponent<T>();
            tween.enabled = false;
            tween.duration = duration;
            return tween;
        }

        [Fact]
        public void C7WalkersMeetOnlyWhenEveryOtherNodeIsTriggered()
        {
            var root = Inactive("C7");
            var game = root.AddComponent<C7MiniGame>();
            game.gameId = "C7";
            // The walkers start at nodes 0 and 4, the two ends of the row.
            game.agentSn1 = 0;
            game.agentSn2 = 4;
            var nodes = new C7ItemNode[6];
            for (int i = 0; i < nodes.Length; i++)
            {
                var node = Child("Node" + i, root.transform).AddComponent<C7ItemNode>();
                node.index = i;
                // Node 5 sits above the row, so 1–5–2 is a detour beside the direct link 1–2.
                node.nodePosition = new Vector3(i, i == 5 ? 1 : 0, 0);
                SetField(node, "stateViews", new[] { Child("Default", node.transform), Child("Trigger", node.transform) });
                nodes[i] = node;
            }
            // Each pair holds the node indices one line joins.
            var links = new[] { (0, 1), (1, 2), (2, 3), (3, 4), (1, 5), (5, 2) };
            var lines = new C7ItemLine[links.Length];
            for (int i = 0; i < links.Length; i++)
            {
                var go = Child("Line" + i, root.transform);
                lines[i] = go.AddComponent<C7ItemLine>();
                lines[i].renderer = go.AddComponent<SpriteRenderer>();
                (lines[i].leftIndex, lines[i].rightIndex) = links[i];
            }
            var agents = new[] { Child("Agent1", root.transform).AddComponent<C7ItemAgent>(), Child("Agent2", root.transform).AddComponent<C7ItemAgent>() };
            SetField(game, "nodes", nodes);
            SetField(game, "lines", lines);
            SetField(game, "agents", agents);
            root.SetActive(true);
            Frames(1);

            void Click(int node)
            {
                nodes[node].Trigger();
                // 180 frames let a walk finish before the next click.
                Frames(180);
            }

            // Walker 1 moves to node 1 and walker 2 to node 3, and each node turns to Trigger.
            Click(1);
            Click(3);
            Assert.Equal(C7ItemState.Trigger, nodes[1].state);
            // The line from 0 to 1, once walked, is faded out.
            Assert.Equal(0f, lines[0].renderer.color.a, 3);

            // Meeting on node 2 while node 5 is untouched is refused: both walk back.
            Click(2);
            Assert.Equal(new[] { 1, 3 }, new[] { agents[0].currentNodeIndex, agents[1].currentNodeIndex });
            Assert.Equal(new Vector3(1, 0, 0), agents[0].transform.localPosition);
            Assert.Equal(C7ItemState.Default, nodes[2].state);
            Assert.False(game.IsUnlock);

            // Walker 1 takes the detour through 5. Both then meet on 2, which is allowed now.
            Click(5);
            Click(2);
            Assert.Equal(new[] { 2, 2 }, new[] { agents[0].currentNodeIndex, agents[1].currentNodeIndex });
            Assert.True(game.IsUnlock);
        }

        [Fact]
        public void C8SwappingTwoSelectedTilesSolvesTheNineSlots()
        {
            var root = Inactive("C8");
            var game = root.AddComponent<C8MiniGame>();
            game.gameId = "C8";
            // Slot i starts showing tile shown[i]; no slot starts right.
            var shown = new[] { 1, 0, 3, 2, 5, 4, 7, 8, 6 };
            var nodes = new C8ItemNode[9];
            for (int i = 0; i < nodes.Length; i++)
            {
                var go = Child(i.ToString(), root.transform);
                // A slot's tile is the name of View's only child, which Tile reads.
                Child(shown[i].ToString(), Child("View", go.transform).transform);
                var effectGo = Child("Selected", go.transform);
                effectGo.AddComponent<SpriteRenderer>();
                nodes[i] = go.AddComponent<C8ItemNode>();
                nodes[i].selectedEffect = effectGo.AddComponent<C8SelectedNodeEffect>();
            }
            root.SetActive(true);
            Frames(1);

            void Swap(int a, int b)
            {
                nodes[a].Clicked();
                nodes[b].Clicked();
                Frames(150);
            }

            string Tile(int slot) => nodes[slot].transform.Find("View").GetChild(0).name;

            Swap(0, 1);
            Assert.Equal("0", Tile(0));
            // Opening the game again starts it over.
            root.SetActive(false);
            root.SetActive(true);
            Frames(1);
            Assert.Equal("1", Tile(0));

            // After the restart this swap puts slots 0 and 1 right again.
            Swap(0, 1);
            // A third pick while two slots are selected is refused.
            nodes[2].Clicked();
            nodes[3].Clicked();
            nodes[4].Clicked();
            Assert.True(nodes[4].IsQuiet);
            Frames(150);
            // Slots 2 and 3 were swapped, and slot 4 still shows 5.
            Assert.Equal(new[] { "2", "3", "5" }, new[] { Tile(2), Tile(3), Tile(4) });
            Assert.False(game.IsUnlock);

            Swap(4, 5);
            // Slot 6 takes 6 from slot 8, which then shows 7. The next swap puts 7 and 8 in place.
            Swap(6, 8);
            Swap(7, 8);
            Assert.True(game.IsUnlock);
        }

        [Fact]
        public void C18ClickingALitPreyTogglesItsPreyNeighboursUntilEveryHunterSeesItsCount()
        {
            var prefabs = Inactive("Prefabs");
            var preyPrefab = Child("Prey", prefabs.transform);
            var prey = preyPrefab.AddComponent<C18Prey>();
            prey.skAnim = Child("Skeleton", preyPrefab.transform).AddComponent<SkeletonAnimation>();
            prey.skAnim.skeletonDataAsset = Skeleton(0.5f, "idle", "appear", "disappear", "die");
            (prey.idleAnimName, prey.appearAnimName, prey.disappearAnimName, prey.dieAnimName) = ("idle", "appear", "disappear", "die");
            prey.view = Child("View", preyPrefab.transform).transform;
            var hunterPrefab = Child("Hunter", prefabs.transform);
            var hunter = hunterPrefab.AddComponent<C18Hunter>();
            hunter.skeletonData = Skeleton(0.5f, "idle", "enable", "disable", "die");
            (hunter.idleName, hunter.enableName, hunter.disableName, hunter.dieAnimName) = ("idle", "enable", "disable", "die");
            hunter.skAnims = new SkeletonAnimation[4];
            for (int i = 0; i < 4; i++) hunter.skAnims[i] = Child("Side" + i, hunterPrefab.transform).AddComponent<SkeletonAnimation>();

            var root = Inactive("C18");
            var game = root.AddComponent<C18MiniGame>();
            game.gameId = "C18";
            game.list = Child("List", root.transform).AddComponent<C18ItemList>();
            (game.list.column, game.list.row) = (3, 1);
            (game.list.preyPrefab, game.list.hunterPrefab) = (preyPrefab, hunterPrefab);
            game.list.states = new List<C18ItemType> { C18ItemType.Prey, C18ItemType.Prey, C18ItemType.Hunter };
            // The first prey starts lit; the hunter wants one lit prey beside it.
            game.list.activeItem = new List<int> { 1, 0, 1 };
            root.SetActive(true);
            Frames(1);
            var first = (C18Prey)game.list.GetGameObject(0, 0);
            var second = (C18Prey)game.list.GetGameObject(1, 0);

            // An unlit prey cannot be clicked.
            second.OnClick();
            Frames(60);
            Assert.False(second.isOn);
            Assert.False(game.IsUnlock);

            first.OnClick();
            Assert.Equal(2, C18Prey.aliveItemCount);
            Frames(60);
            Assert.False(first.isOn);
            // The toggle lit the second prey, which gives the hunter its one lit prey.
            Assert.True(second.isOn);
            Assert.True(game.IsUnlock);
        }

        static C22Item Piece(Transform parent, Vector2 index, C22HoneycombDirection direction)
        {
            var go = Child("Piece" + index.x, parent);
            var item = go.AddComponent<C22Item>();
            (item.IsRedItem, item.DefaultIndex, item.DefaultDirection) = (true, index, direction);
            item.moveTweenPosition = Tween<TweenPosition>(go, 0.3f);
            var view = Child("View", go.transform);
            item.beMergedTweenScale = Tween<TweenScale>(view, 0.3f);
            item.beMergedTweenScale.to = Vector3.zero;
            item.cannotMoveTweenPosition = Tween<TweenPosition>(view, 0.2f);
            item.directionTweenRotation = Tween<TweenRotation>(Child("Arrow", go.transform), 0.2f);
            var levels = Child("Levels", go.transform);
            item.itemLevelTween = levels.AddComponent<EgoPlayTween>();
            item.itemLevelTween.includeChildren = true;
            item.itemLevelTween.tweenGroup = 1;
            // Level views 2 and 3 grow from zero when played.
            for (int i = 2; i <= 3; i++) Tween<TweenScale>(Child("Level" + i, levels.transform), 0.3f).from = Vector3.zero;
            return item;
        }

        /// <summary>An inactive C22 game on a board of open paths with no direction.</summary>
        static C22MiniGame Board(int column, int row)
        {
            var root = Inactive("C22");
            var game = root.AddComponent<C22MiniGame>();
            game.gameId = "C22";
            var pathPrefab = Child("Path", Inactive("Prefabs").transform);
            pathPrefab.AddComponent<C22Path>();
            game.list = Child("List", root.transform).AddComponent<C22PathList>();
            (game.list.column, game.list.row, game.list.prefab) = (column, row, pathPrefab);
            // One entry per cell, column × row in all. Every cell is open and none points a
            // direction.
            game.list.states = new List<bool>(System.Linq.Enumerable.Repeat(true, column * row));
            game.list.directions = new List<C22HoneycombDirection>(System.Linq.Enumerable.Repeat(C22HoneycombDirection.None, column * row));
            return game;
        }

        [Fact]
        public void C22SameColourPiecesMergeUpToLevelThreeAndAMergedPieceIsFrozen()
        {
            var game = Board(4, 1);
            var root = game.gameObject;
            var left = Piece(root.transform, new Vector2(0, 0), C22HoneycombDirection.Right);
            var middle = Piece(root.transform, new Vector2(1, 0), C22HoneycombDirection.Right);
            var right = Piece(root.transform, new Vector2(2, 0), C22HoneycombDirection.Left);
            game.items = new List<C22Item> { left, middle, right };
            root.SetActive(true);
            Frames(1);

            // Left moves onto middle, a piece of the same colour, and merges to level 2 at column
            // 1.
            left.OnClick();
            Frames(60);
            Assert.Equal(2, left.Level);
            Assert.True(middle.IsBeMerged);
            Assert.Equal(new Vector3(1, 0, 0), left.transform.localPosition);

            // A merged piece no longer moves.
            left.OnClick();
            Frames(60);
            Assert.Equal(new EgoPoint2(1, 0), left.CurrentIndex);
            Assert.False(game.IsUnlock);

            // Right moves onto the merged piece at column 1 and reaches level 3.
            right.OnClick();
            Frames(60);
            Assert.Equal(3, right.Level);
            Assert.True(left.IsBeMerged);
            Assert.True(game.IsUnlock);
        }

        [Fact]
        public void C22DownwardPiecesStepToTheNeighbourCellsOfTheShiftedRowBelow()
        {
            var game = Board(3, 2);
            var root = game.gameObject;
            var rightDown = Piece(root.transform, new Vector2(0, 0), C22HoneycombDirection.RightDown);
            var leftDown = Piece(root.transform, new Vector2(2, 0), C22HoneycombDirection.LeftDown);
            game.items = new List<C22Item> { rightDown, leftDown };
            root.SetActive(true);
            Frames(1);

            // Row 1 lies half a cell right of row 0, so (0,1) is below right of (0,0) and (1,1) below left of (2,0).
            rightDown.OnClick();
            leftDown.OnClick();
            // Both pieces move in the same frames without meeting.
            Frames(60);
            Assert.Equal(new EgoPoint2(0, 1), rightDown.CurrentIndex);
            Assert.Equal(new Vector3(0.5f, -1, 0), rightDown.transform.localPosition);
            Assert.Equal(new EgoPoint2(1, 1), leftDown.CurrentIndex);
            Assert.Equal(new Vector3(1.5f, -1, 0), leftDown.transform.localPosition);
        }

        [Fact]
        public void C14PathGridFindsNeighboursByDirectionWithUpAsTheRowAbove()
        {
            var pathPrefab = Child("Path", Inactive("Prefabs").transform);
            pathPrefab.AddComponent<C14Path>();
            var list = new GameObject("Paths").AddComponent<C14PathList>();
            (list.column, list.row, list.prefab) = (3, 3, pathPrefab);
            // No path at (2,1).
            list.states = new List<bool> { true, true, true, true, true, false, true, true, true };
            // ReCreat builds the paths from the states without any game.
            list.ReCreat();
            var centre = new Vector2(1, 1);

            Assert.True(list.TryGetPath(centre, EgoDirection.up, out var up));
            Assert.Same(list.GetGameObject(1, 0), up);
            Assert.True(list.TryGetPath(centre, EgoDirection.down, out var down));
            Assert.Same(list.GetGameObject(1, 2), down);
            Assert.True(list.TryGetPath(centre, EgoDirection.left, out var left));
            Assert.Same(list.GetGameObject(0, 1), left);
            // An empty cell gives false and a null path.
            Assert.False(list.TryGetPath(centre, EgoDirection.right, out var hole));
            Assert.Null(hole);
            // Past the top edge also gives false.
            Assert.False(list.TryGetPath(new Vector2(1, 0), EgoDirection.up, out _));

            // A cell holding an item can be entered only when that item is a positive magnet.
            var item = new GameObject("Point").AddComponent<C14Item>();
            up.MoveIn(item, false);
            Assert.Equal(up.transform.localPosition, item.transform.localPosition);
            // An item of the default type blocks the cell.
            Assert.False(up.CanMove());
            item.itemType = C14ItemType.PositiveMagnet;
            Assert.True(up.CanMove());
        }
    }
}
