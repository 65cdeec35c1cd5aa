using System;
using System.Reflection;
using PrineBex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Launcher
{
    /// <summary>
    /// The boot scene: the root objects whose references MonsterFrameWork's serialized fields hold.
    /// </summary>
    public static class Boot
    {
        public static MonsterFrameWork CreateScene()
        {
            // The boot scene's objects sit under the framework, which keeps itself across scene loads.
            var root = new GameObject("FrameWork");
            // Components added while the root is inactive get no Awake until SetActive(true) at
            // the end, so the framework wakes with all its fields already set.
            root.SetActive(false);
            // The MainCamera tag lets Camera.main find this camera.
            var camera = Child(root, new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" });
            camera.GetComponent<Camera>().orthographic = true;
            camera.transform.localPosition = new Vector3(0, 0, -10);
            var canvas = Child(root, new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster)));
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            // Centers the canvas rect on the screen; a 1920×1080 screen gives (960, 540, 0).
            canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Child(root, new GameObject("EventSystem", typeof(EventSystem), typeof(StandaloneInputModule)));
            var frameWork = root.AddComponent<MonsterFrameWork>();
            Set(frameWork, "rootCanvas", canvas.GetComponent<Canvas>());
            Set(frameWork, "rootCamera", camera.GetComponent<Camera>());
            // Layers are created in this order, and UGUI draws later siblings on top, so Top
            // covers Window and Window covers View.
            Set(frameWork, "viewLayer", Layer(canvas, "View"));
            Set(frameWork, "windowLayer", Layer(canvas, "Window"));
            Set(frameWork, "topLayer", Layer(canvas, "Top"));
            // Resources.Load returns null when no asset is at the path, and the field is then set
            // to null.
            Set(frameWork, "darkModalPrefab", Resources.Load<GameObject>("UI/DarkModal"));
            Set(frameWork, "cameraFacadePrefab", Resources.Load<GameObject>("UI/CameraFade"));
            root.SetActive(true);
            return frameWork;
        }

        /// <summary>
        /// worldPositionStays false keeps the child's local transform unchanged under the new
        /// parent.
        /// </summary>
        static GameObject Child(GameObject root, GameObject child)
        {
            child.transform.SetParent(root.transform, false);
            return child;
        }

        static Transform Layer(GameObject canvas, string name)
        {
            var layer = new GameObject(name, typeof(RectTransform));
            layer.transform.SetParent(canvas.transform, false);
            ((RectTransform)layer.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            return layer.transform;
        }

        /// <summary>
        /// Fields are looked up on FrameWork, so they must be declared there. A wrong name makes
        /// GetField return null, and the call throws.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            typeof(FrameWork).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }

    public static class Program
    {
        /// <summary>Starts the game and runs the frame loop for the given number of frames, or until Application.Quit.</summary>
        public static void Main(string[] args)
        {
            // A non-numeric first argument makes int.Parse throw. With no argument the loop runs
            // until Application.Quit.
            int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
            Boot.CreateScene();
            Engine.Run(frames);
            Console.WriteLine($"Stopped after {Time.frameCount} frames ({Time.time:0.00} s).");
        }
    }
}
