/*
 * Concrete root that wires the game together. OnInitialized, run from Awake, creates every Visitor
 * service from the canvas, camera, UI layers and prefabs assigned in the inspector, and OnLaunch,
 * run from Start, begins login. A successful login registers game save data, reapplies volumes,
 * initialises localisation, checks scientist unlocks, shows the logo view and reloads the level; a
 * failure is only logged.
 */
using UnityEngine;

namespace PrineBex
{
    public class FrameWork : BaseFrameWork {
        [Header("Root")]
        [SerializeField]
        protected Canvas rootCanvas = null;
        [SerializeField]
        protected Camera rootCamera = null;

        [Header("UI")]
        [SerializeField]
        protected Transform viewLayer = null;
        [SerializeField]
        protected Transform windowLayer = null;
        [SerializeField]
        protected Transform topLayer = null;
        [SerializeField]
        protected GameObject darkModalPrefab = null;
        [SerializeField]
        protected GameObject cameraFacadePrefab = null;
    
        protected override void OnInitialized()
        {
            base.OnInitialized();

            // GameCenter comes first because BaseFrameWork's pause, focus and quit callbacks use
            // it.
            Visitor.GameCenter = GameCenter.Create();
            Visitor.Loader = new LoaderEngine();
            Visitor.Logic = new LogicManager();
            Visitor.View = new ViewManager(viewLayer);

            // The dark modal is built under windowLayer before WindowManager, because
            // WindowManager takes it in its constructor.
            var darkModal = new DarkModal();
            Visitor.Logic.CreateAsset(darkModal, darkModalPrefab, windowLayer);
            Visitor.Window = new WindowManager(windowLayer, darkModal);

            Visitor.Adaption = AdaptionModule.Create(rootCamera, rootCanvas);
            Visitor.LoginFlow = LoginFlow.SmartLoginFlow;
            Visitor.Level = new MonsterLevelManager();
            Visitor.Audio = new AudioSystem();
            Visitor.Back = new ExampleBackManager();

            // CameraFade is obtained from Logic first, then given its prefab instance under
            // topLayer.
            Visitor.CameraFade = Visitor.Logic.Instance<CameraFade>();
            Visitor.Logic.CreateAsset(Visitor.CameraFade, cameraFacadePrefab, topLayer);

            Visitor.Settings.Initialize();
        }

        protected override void OnLaunch()
        {
            Visitor.LoginFlow.Init(true);
            Visitor.LoginFlow.StartLogin(LoginSuccess, LoginFail);
        }

        private void LoginSuccess()
        {
            Debug.Log("登录成功");

            Visitor.SaveData.Default.RegisterSubData(Visitor.GameSaveData);

            // Each volume is assigned to itself so the setters run with the values loaded after
            // login.
            Visitor.UserData.MusicVolume = Visitor.UserData.MusicVolume;
            Visitor.UserData.SoundVolume = Visitor.UserData.SoundVolume;

            Visitor.Localization.Init(Visitor.UserData.LanguageId, LanguageId.None, LanguageId.English);
            Visitor.GameState.CheckScientistUnlock();
            Visitor.View.ChangeView(LogoView.Instance);
            LevelObject.ReloadLevel();
        }

        private void LoginFail(string reason)
        {
            Debug.LogError("登录失败：" + reason);
        }
    }
}
