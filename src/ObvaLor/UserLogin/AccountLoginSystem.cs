/*
 * Sets up a login UI for a Unity app: the AccountLoginSystem singleton, once started, builds the
 * shared ALCanvas with its scaling set to the screen shape, then hands the canvas's window layer
 * to ALGUIControl. Window changes reported by ALGUIControl are passed on through the static
 * OnBusyStateChanged event. StartSystem has to run before anything that relies on ALCanvas layers
 * or ALGUIControl being set up.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace ObvaLor.UserLogin {

    public class AccountLoginSystem
    {
        public delegate void SimpleHandle();

        public static event SimpleHandle OnBusyStateChanged;

        private static AccountLoginSystem _instance;

        public const string AccountLoginSystemVersion = "1.0.0";

        private bool _isStarted;

        private string _projectName;
        public string ProjectName { get { return _projectName; } }

        private bool _isLandscape;
        public bool IsLandScape { get { return _isLandscape; } }

        private bool _isTestMode;

        /// <summary>
        /// Created lazily on first access and reused after that.
        /// </summary>
        public static AccountLoginSystem Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AccountLoginSystem();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Returns false without starting anything when account login is turned off in
        /// AccountLoginSettings.
        /// </summary>
        public bool StartSystemIfNecessary(string projectName, bool isLandscape, bool testMode = false)
        {
            if (IsEnable == false)
                return false;
            Instance.StartSystem(projectName, isLandscape, testMode);
            return true;
        }

        /// <summary>
        /// Needs a non-empty projectName in the settings asset, but stores the projectName
        /// argument. Only the first successful call takes effect, so later calls with other
        /// arguments change nothing.
        /// </summary>
        public void StartSystem(string projectName, bool isLandscape, bool testMode = false)
        {
            if (AccountLoginSettings.Instance == null || string.IsNullOrEmpty(AccountLoginSettings.Instance.projectName))
            {
                Debug.LogError("请填写项目名称AntiSetting.projectName(需要后端注册)");
                return;
            }
            if (_isStarted)
            {
                return;
            }
            _isStarted = true;
            _projectName = projectName;
            _isLandscape = isLandscape;
            _isTestMode = testMode;
            // The canvas must exist first, because its window layer is what ALGUIControl receives.
            ALCanvas.CheckCreate(isLandscape);
            ALGUIControl.Internal_Init(ALCanvas.Instance.windowLayer);

			ALGUIControl.On_WindowChangeHandle += OnWindowChanged;

        }

        /// <summary>
        /// True when the long side is more than 1.86 times the short side: 2340x1080 gives about
        /// 2.17 (true), and 1920x1080 gives about 1.78 (false).
        /// </summary>
        public static bool IsFullDisplay()
        {
            float height = Screen.height;
            float width = Screen.width;
            bool isLandscape = width > height;
            float longSide = Mathf.Max(height, width);
            float shortSide = isLandscape ? height : width;
            return !(longSide * 1.0f / shortSide <= 1.86f);
        }

        /// <summary>
        /// Passes ALGUIControl window changes on to OnBusyStateChanged subscribers, if there are
        /// any.
        /// </summary>
        void OnWindowChanged()
        {
			if (OnBusyStateChanged != null)
				OnBusyStateChanged();
        }

		public static bool IsEnable
		{
			get
			{
				return AccountLoginSettings.supportAccountLoginSystem;
			}
		}

		public static void OpenLoginWindow() {
			UserLoginWindow.Open(true);
        }
    }

    public class ALCanvas
    {
	    private static ALCanvas _instance;
		public Transform windowLayer;
		public Transform topLayer;
        
		private bool _isCreate;
        private GameObject gameObject;

        public static ALCanvas Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ALCanvas();
                }

                return _instance;
            }
        }

	    public static void CheckCreate(bool isLandscape) {
			Instance.CreateCanvas(isLandscape);
		}

        /// <summary>
        /// Runs once: it loads the "ALCanvas" prefab from Resources and keeps it alive across scene
        /// loads.
        /// </summary>
        public void CreateCanvas(bool isLandscape)
        {
            if (_isCreate) return;
            _isCreate = true;

            var canvasObj = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("ALCanvas"));
            gameObject = canvasObj;

            Adjust(isLandscape);
            UnityEngine.Object.DontDestroyOnLoad(canvasObj);

            // Adds an EventSystem only when none exists, so the UI can receive input without
            // creating a second one.
            if (EventSystem.current == null)
            {
                var es = (new GameObject("EventSystem")).AddComponent<EventSystem>();
                es.gameObject.AddComponent<StandaloneInputModule>();
                UnityEngine.Object.DontDestroyOnLoad(es);
            }

            // Finds the layers by child name, so the prefab needs children named "Window" and
            // "Top".
            windowLayer = gameObject.transform.Find("Window");
            topLayer = gameObject.transform.Find("Top");

        }

        /// <summary>
        /// Needs CreateCanvas to have set gameObject. The reference resolution follows the current
        /// screen orientation, not isLandscape. For landscape on a tall display it matches height
        /// (1), and for portrait it matches width (0); non-tall displays use the opposite values.
        /// </summary>
        public void Adjust(bool isLandscape)
        {
            int h0 = Screen.width > Screen.height ? 1080 : 1920;
            int w0 = Screen.width > Screen.height ? 1920 : 1080;
            CanvasScaler scaler = gameObject.GetComponent<CanvasScaler>();
            scaler.referenceResolution = new Vector2(w0, h0);
            if (AccountLoginSystem.IsFullDisplay())
            {
                scaler.matchWidthOrHeight = isLandscape ? 1.0f : 0.0f;
            }
            else
            {
	            scaler.matchWidthOrHeight = isLandscape ? 0.0f : 1.0f;
            }
        }
    }
}
