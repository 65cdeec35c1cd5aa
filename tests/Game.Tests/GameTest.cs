using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using PrineBex;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts a fresh run of the engine with a data folder of its own, as a new start of the player.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, DataPath);
            NewRun();
        }

        static System.Collections.Generic.Dictionary<FieldInfo, object> s_FirstValues;

        /// <summary>A new start of the player: the engine's objects and loop are cleared and the game's static state gets back its first values.</summary>
        protected static void NewRun()
        {
            Engine.Reset();
            if (s_FirstValues == null)
            {
                s_FirstValues = new System.Collections.Generic.Dictionary<FieldInfo, object>();
                foreach (var type in typeof(Visitor).Assembly.GetTypes())
                {
                    if (type.ContainsGenericParameters) continue;
                    Snapshot(type);
                    for (var b = type.BaseType; b != null; b = b.BaseType)
                        if (b.IsGenericType && !b.ContainsGenericParameters) Snapshot(b);
                }
            }
            foreach (var pair in s_FirstValues) pair.Key.SetValue(null, pair.Value);
        }

        static void Snapshot(Type type)
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral && !field.IsInitOnly && !s_FirstValues.ContainsKey(field)) s_FirstValues[field] = field.GetValue(null);
        }

        protected static void Frames(int count) => Engine.Run(count);

        /// <summary>
        /// The boot scene and the services FrameWork.OnInitialized builds on it; the framework's own start
        /// (the login it launches) is held back, as the test drives what it tests itself.
        /// </summary>
        protected static MonsterFrameWork Services()
        {
            var frameWork = Launcher.Boot.CreateScene();
            frameWork.enabled = false;
            return frameWork;
        }

        /// <summary>The default save loaded and the game's sections registered, as after MonsterFrameWork.SucceedLogin.</summary>
        protected static void LoadSave()
        {
            Visitor.SaveData.Default.LoadData(null, null);
            RegisterSaves();
        }

        /// <summary>The login FrameWork launches, through Visitor.LoginFlow, and the sections MonsterFrameWork.SucceedLogin registers.</summary>
        protected static void LogIn()
        {
            Visitor.LoginFlow.Init(true);
            bool loggedIn = false;
            Visitor.LoginFlow.StartLogin(() => loggedIn = true, null);
            for (int i = 0; i < 10 && !loggedIn; i++) Frames(1);
            Assert.True(loggedIn);
            RegisterSaves();
        }

        static void RegisterSaves()
        {
            Visitor.SaveData.Default.RegisterSubData(Visitor.GameSaveData);
            Visitor.SaveData.Default.RegisterSubData(Singleton<MiniGameInputSaveData>.Instance);
        }

        /// <summary>The stand-in web services, started on a free port.</summary>
        protected static Servers.Server StartServer()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var server = new Servers.Server(((IPEndPoint)port.LocalEndpoint).Port);
            port.Stop();
            return server.Start();
        }

        /// <summary>Runs frames, leaving the services time to answer, until done holds (a few seconds at most).</summary>
        protected static void Until(Func<bool> done, int frames = 1000)
        {
            for (int i = 0; i < frames && !done(); i++) { Engine.Step(); Thread.Sleep(5); }
            Assert.True(done());
        }

        /// <summary>An inactive scene root: its children are wired first, then it is opened with SetActive(true).</summary>
        protected static GameObject Inactive(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>Skeleton data with the named animations, each lasting the given time.</summary>
        protected static Spine.Unity.SkeletonDataAsset Skeleton(float duration, params string[] animations)
        {
            var asset = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
            foreach (var name in animations)
                asset.animations.Add(new Spine.Unity.SkeletonDataAsset.AnimationInfo { name = name, duration = duration });
            return asset;
        }

        protected static T Window<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

        /// <summary>A left click on the object, as the EventSystem sends it.</summary>
        protected static void Click(Component target) =>
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

        /// <summary>A click on the named button of a window.</summary>
        protected static void Press(Component window, string button) => Click(window.transform.Find(button));

        /// <summary>Clears the static fields of the given types, as a new start of the player would find them.</summary>
        protected static void ResetStatics(params Type[] types)
        {
            foreach (var type in types)
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            // The Steam sign-in keeps each user's saves in a sibling folder.
            foreach (var folder in new[] { DataPath, DataPath + "_Steam" })
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }
}
