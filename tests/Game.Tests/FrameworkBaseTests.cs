using System.Collections;
using System.Collections.Generic;
using ObvaLor.UserLogin;
using PrineBex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class FrameworkBaseTests : GameTest
    {
        [Fact]
        public void DriverRunsFrameHandlersAndCoroutinesAndOutlivesSceneLoads()
        {
            var driver = DriverManager.Instance;
            int updates = 0, lates = 0;
            System.Action onUpdate = () => updates++;
            driver.AddFrameUpdate(onUpdate);
            driver.AddLateUpdate(() => lates++);
            bool resumed = false;
            IEnumerator Wait()
            {
                yield return new WaitForSeconds(0.5f);
                resumed = true;
            }
            driver.StartOneCoroutine(Wait());

            Frames(3);
            Assert.Equal(3, updates);
            Assert.Equal(3, lates);
            Assert.False(resumed);

            SceneManager.LoadScene("Level01");
            // Removed just after the load is requested: updates stays at 3 while the coroutine
            // still resumes across the load.
            driver.RemoveFrameUpdate(onUpdate);
            Frames(30);
            Assert.Equal(3, updates);
            Assert.True(resumed);
            // The driver outlives the scene load; Instance still returns the same object.
            Assert.Same(driver, DriverManager.Instance);
        }

        class Hooks : ALBaseObject
        {
            public readonly List<string> calls = new List<string>();
            protected override void OnReadyAwake() => calls.Add("ReadyAwake");
            protected override void OnAwake() => calls.Add("Awake");
            /// <summary>
            /// isStarted is false in OnReadyStart and true in OnStart, so it is set between the
            /// two.
            /// </summary>
            protected override void OnReadyStart() => calls.Add("ReadyStart:" + isStarted);
            protected override void OnStart() => calls.Add("Start:" + isStarted);
            protected override void OnEnable() => calls.Add("Enable");
            protected override void OnDisable() => calls.Add("Disable");
            protected override void OnDestroy() => calls.Add("Destroy");
        }

        [Fact]
        public void BaseObjectHooksRunInUnityOrderAndDestroyTakesEffectAtFrameEnd()
        {
            var go = new GameObject("hooks");
            var hooks = go.AddComponent<Hooks>();
            Assert.Equal(new[] { "ReadyAwake", "Awake", "Enable" }, hooks.calls);

            Frames(1);
            Assert.Equal(new[] { "ReadyAwake", "Awake", "Enable", "ReadyStart:False", "Start:True" }, hooks.calls);

            // Destroy is deferred: IsDestroyed stays false until the next frame ends.
            Object.Destroy(go);
            Assert.False(hooks.IsDestroyed());
            Frames(1);
            Assert.True(hooks.IsDestroyed());
            // Entries 0 to 4 come from creation and start; Disable and Destroy follow them.
            Assert.Equal(new[] { "Disable", "Destroy" }, hooks.calls.GetRange(5, 2));
        }

        class Item { }

        [Fact]
        public void ClassPoolReusesDespawnedItemsAndKeyedItemsStayBound()
        {
            var pool = new ClassPool<Item>();
            var first = pool.Spawn();
            Assert.True(pool.Despawn(first));
            Assert.Same(first, pool.Spawn());

            var keyed = pool.Spawn("hero");
            // A keyed Spawn returns the same object while it is active; despawning the key again
            // returns false.
            Assert.Same(keyed, pool.Spawn("hero"));
            Assert.Equal(2, pool.ActiveCount);
            Assert.True(pool.Despawn("hero"));
            Assert.Equal(1, pool.ActiveCount);
            Assert.False(pool.Despawn("hero"));
        }

        [Fact]
        public void PoolGameObjectRecyclesByDeactivatingAndReportsReuse()
        {
            var parent = new GameObject("parent");
            var child = new GameObject("child");
            child.transform.SetParent(parent.transform);
            var pooled = child.AddComponent<PoolGameObject>();
            var events = new List<string>();
            pooled.enableEvent += p => events.Add("enable");
            pooled.disableEvent += p => events.Add("disable");

            // Recycles by deactivating, which raises disable. Deactivating the parent raises
            // disable on the child as well.
            pooled.Destroy();
            Assert.False(child.activeSelf);
            child.SetActive(true);
            parent.SetActive(false);

            Assert.Equal(new[] { "disable", "enable", "disable" }, events);
        }

        [Fact]
        public void ListFindOfASubtypeSkipsElementsOfOtherTypes()
        {
            var parts = new List<Component> { new GameObject("a").transform, new GameObject("b").AddComponent<BoxCollider2D>(), new GameObject("c").AddComponent<BoxCollider2D>() };
            // Transform "a" is not a BoxCollider2D and is skipped, so a predicate on "a" finds
            // nothing.
            Assert.Same(parts[2], parts.Find<Component, BoxCollider2D>(box => box.name == "c"));
            Assert.Null(parts.Find<Component, BoxCollider2D>(box => box.name == "a"));
        }
    }
}
