using System.Collections.Generic;
using PrineBex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FrameworkCoreTests : GameTest
    {
        public FrameworkCoreTests()
        {
            Services();
        }

        [Fact]
        public void EventsReachTheirListenersWithArgumentsUntilRemoved()
        {
            var dispatcher = new EventDispatcher();
            var got = new List<string>();
            EventHandle<string, int> onScore = (name, score) => got.Add(name + score);
            dispatcher.AddListener("SCORE", onScore);
            // Registered on the same event with one argument, it is not called by a two-argument
            // dispatch; got holds only "c23".
            dispatcher.AddListener<string>("SCORE", name => got.Add("one-arg " + name));

            dispatcher.DispatchEvent("SCORE", "c2", 3);
            dispatcher.RemoveListener("SCORE", onScore);
            dispatcher.DispatchEvent("SCORE", "c4", 5);
            Assert.Equal(new[] { "c23" }, got);

            int once = 0;
            // The final true makes the process fire once: the second dispatch leaves once at 1.
            new EventProcess(dispatcher, EventIds.COMPLETE, () => once++, true);
            dispatcher.DispatchEvent(EventIds.COMPLETE);
            dispatcher.DispatchEvent(EventIds.COMPLETE);
            Assert.Equal(1, once);
        }

        class Modal : EgoComponent
        {
            public readonly List<string> steps = new List<string>();
            protected override void OnAssetComplete() => steps.Add("asset");
            protected override void OnBindAsset(GameObject asset) => steps.Add("bind:" + asset.name);
            protected override void OnCreationComplete() => steps.Add("created");
            protected override void OnInitialize() => steps.Add("init:" + (GetComponent<Image>("Image") != null));
        }

        [Fact]
        public void LogicLoadsItsPrefabRunsItsSetupAndAppliesCachedParentAndActiveState()
        {
            var layer = new GameObject("WindowLayer").transform;
            var modal = Visitor.Logic.Instance<Modal>("UI/DarkModal", true);
            // Parent and active state are set before the asset exists; they are held and applied
            // once the prefab is bound.
            modal.SetParent(layer);
            modal.SetActive(true);
            Assert.False(modal.IsCreateComplete);

            Frames(3);

            Assert.True(modal.IsCreateComplete);
            // Setup runs asset, bind, created, initialize; by OnInitialize the child "Image" can
            // be found.
            Assert.Equal(new[] { "asset", "bind:DarkModal(Clone)", "created", "init:True" }, modal.steps);
            Assert.Same(layer, modal.transform.parent);
            Assert.True(modal.Asset.activeSelf);
        }

        [Fact]
        public void ComponentPoolHandsBackRecycledLogics()
        {
            var prefab = Resources.Load<GameObject>("UI/DarkModal");
            var pool = new ComponentPool<DarkModal>(prefab, new GameObject("Pool").transform);
            var first = pool.Spawn();
            Assert.True(first.Asset.activeSelf);

            // RECYCLE deactivates the asset and returns the logic to the pool, so the next Spawn
            // hands back the same one.
            first.DispatchEvent<EgoComponent>("RECYCLE", first);
            Assert.False(first.Asset.activeSelf);
            Assert.Same(first, pool.Spawn());
            Assert.Equal(1, pool.ActiveCount);
        }

        [Fact]
        public void SceneLoaderCompletesAndRaisesComplete()
        {
            bool complete = false;
            var loader = Visitor.Loader.LoadScene("Level01");
            loader.AddListener(EventIds.COMPLETE, () => complete = true);
            // Loading is never complete on the frame it is requested.
            Assert.False(loader.IsComplete);

            Frames(5);

            Assert.True(complete);
            Assert.True(loader.IsComplete);
            Assert.Equal("Level01", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
