using Launcher;
using PrineBex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void GameStartsThroughItsBootSceneToTheLogoViewAndTheNextStartReadsBackItsSaves()
        {
            Boot.CreateScene();
            Frames(60);

            Assert.True(Visitor.IsReady);
            Assert.IsType<SteamLoginFlow>(Visitor.LoginFlow);
            Assert.NotNull(Visitor.Audio);
            Assert.NotNull(Visitor.CameraFade);
            Assert.True(Visitor.View.IsCurrentView<LogoView>());
            Assert.Equal(LanguageId.Chinese, Visitor.Localization.CurrentLanguage);
            Assert.IsType<SaveDataForFile>(Visitor.SaveData.Default);

            Visitor.UserData.MusicVolume = 0.3f;
            Visitor.GameSaveData.AddProp("Key");
            // Both stores are written immediately, so the second boot can read them back.
            Visitor.SaveData.Global.SaveDataNow();
            Visitor.SaveData.Default.SaveDataNow();

            // NewRun followed by a new boot simulates the next start. The values below can only
            // come from the saves written above.
            NewRun();
            Boot.CreateScene();
            Frames(60);

            Assert.True(Visitor.View.IsCurrentView<LogoView>());
            Assert.Equal(0.3f, Visitor.UserData.MusicVolume);
            Assert.True(Visitor.GameSaveData.HasProp("Key"));
        }
    }
}
