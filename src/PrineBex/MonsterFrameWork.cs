/*
 * Framework subclass that sets the frame pacing when initialized. On launch it shows the loading
 * view and starts login. After login succeeds it registers the game's sub-save objects, reapplies
 * the volumes, initializes localization, checks the scientist unlock, and then either reloads the
 * saved level or shows the logo view.
 */
namespace PrineBex
{
    public class MonsterFrameWork : FrameWork
    {
        /// <summary>
        /// FrameWork初始化完成，还未启动
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            // With vSyncCount at 1, Unity paces frames to the display and ignores targetFrameRate
            // on platforms that honour vsync.
            UnityEngine.QualitySettings.vSyncCount = 1;
            UnityEngine.Application.targetFrameRate = 60;
        }

        protected override void OnLaunch()
        {
            // 切换到首个界面
            Visitor.View.ChangeView(ExampleLoadingView.Instance);
            // 再进行登录，获取存档数据
            Visitor.LoginFlow.Init(true);
            AntiAddictionSystem.Instance.InitSystem("");
            // No failure handler is passed, so only a successful login continues the launch.
            Visitor.LoginFlow.StartLogin(SucceedLogin, null);

        }

        private void AntiAddictionInitFinish()
        {
        }

        private void SucceedLogin()
        {
            UnityEngine.Debug.Log("登录成功");
            // If the save data has already loaded, RegisterSubData runs each object's after-load
            // hook at once.
            Visitor.SaveData.Default.RegisterSubData(Visitor.GameSaveData);
            Visitor.SaveData.Default.RegisterSubData(Singleton<MiniGameInputSaveData>.Instance);

            // Each volume is assigned to itself, so its setter runs with the stored value.
            Visitor.UserData.MusicVolume = Visitor.UserData.MusicVolume;
            Visitor.UserData.SoundVolume = Visitor.UserData.SoundVolume;
            Visitor.Localization.Init(Visitor.UserData.LanguageId, LanguageId.None, LanguageId.English);

            // 解锁科学家相关
            Visitor.GameState.CheckScientistUnlock();
            // 进入游戏
            if (!LevelObject.ReloadLevel())
                Visitor.View.ChangeView(LogoView.Instance);
        }
    }
}
