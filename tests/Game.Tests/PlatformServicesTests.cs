using System;
using System.Collections.Generic;
using System.IO;
using PrineBex;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PlatformServicesTests : GameTest
    {
        /// <summary>
        /// Two different Steam user ids; only that they differ matters.
        /// </summary>
        const string UserA = "76561198000000042", UserB = "76561198000000043";
        readonly RuntimePlatform _platform = Application.platform;
        readonly EgoSetting _settings;
        readonly string _savedSettings;

        public PlatformServicesTests()
        {
            _settings = Visitor.Settings;
            // A JSON snapshot of the shared settings object. Dispose writes it back into the same
            // instance.
            _savedSettings = JsonUtility.ToJson(_settings);
            StoreStandIn.ResetForTests();
        }

        /// <summary>The login FrameWork starts (LoginFlow.SmartLoginFlow, the Steam flow) for the given Steam user, from a fresh start of the player.</summary>
        void SteamLogin(string userId)
        {
            NewRun();
            // Resetting SteamManager's statics makes the next start read the new user instead of
            // the one left from before.
            ResetStatics(typeof(SteamManager));
            // Set before Services and LogIn, which read it during this start.
            Environment.SetEnvironmentVariable("STEAM_USER_ID", userId);
            Services();
            LogIn();
        }

        [Fact]
        public void SteamLoginLoadsTheSavesOfTheSignedInUserFromThatUsersFolder()
        {
            SteamLogin(UserA);
            Assert.IsType<SteamLoginFlow>(Visitor.LoginFlow);
            Visitor.GameSaveData.AddProp("Key");
            Visitor.SaveData.Default.SaveDataNow();
            // Steam saves go under DataPath_Steam/<user>/savedatas; the default folder is never
            // created.
            Assert.Contains("Key", File.ReadAllText(Path.Combine(DataPath + "_Steam", UserA, "savedatas", "savedata.sav")));
            Assert.False(Directory.Exists(Path.Combine(DataPath, "savedatas")));

            SteamLogin(UserB);
            Assert.False(Visitor.GameSaveData.HasProp("Key"));
            // Logging in alone writes the new user's settings file.
            Assert.True(File.Exists(Path.Combine(DataPath + "_Steam", UserB, "savedatas", "settings.sav")));

            SteamLogin(UserA);
            Assert.True(Visitor.GameSaveData.HasProp("Key"));
        }

        [Fact]
        public void MiniGameUnlockReportsAchievementProgressToTheSaveAndAtFullToSteamAndTheBoardShowsItOnce()
        {
            SteamLogin(UserA);
            // Passing true also clears achievements, so none carry over from earlier tests.
            SteamUserStats.ResetAllStats(true);
            Visitor.Localization.Init(LanguageId.English, LanguageId.None, LanguageId.English);

            // The scene's board: a panel shown and hidden by a scale tween, with title, text and icon.
            var boardGo = Inactive("AchieveBoard");
            var panel = new GameObject("Board");
            panel.transform.SetParent(boardGo.transform);
            var scale = panel.AddComponent<TweenScale>();
            scale.duration = 0.2f; scale.from = Vector3.zero; scale.to = Vector3.one; scale.enabled = false;
            T Child<T>(string name, Type graphic) where T : Component
            {
                var child = new GameObject(name, graphic);
                child.transform.SetParent(panel.transform);
                return child.AddComponent<T>();
            }
            var play = boardGo.AddComponent<EgoPlayTween>();
            play.tweenTarget = panel;
            // The panel is enabled when shown and disabled again after the reverse tween, as the
            // last check expects.
            play.ifDisabledOnPlay = EgoPlayTween.EnableCondition.EnableThenPlay;
            play.disableWhenFinished = EgoPlayTween.DisableCondition.DisableAfterReverse;
            var board = boardGo.AddComponent<AchieveBoard>();
            board.target = panel; board.showTween = play; board.closeDelay = 1f;
            board.titleLabel = Child<LocalizationLabel>("Title", typeof(Text));
            board.descLabel = Child<LocalizationLabel>("Desc", typeof(Text));
            board.iconTex = Child<ImageItem>("Icon", typeof(Image));
            var shown = new List<string>();
            board.onShowingHandle = new UnityEngine.Events.UnityEvent();
            board.onShowingHandle.AddListener(() => shown.Add(board.titleLabel.CurrentText + ": " + board.descLabel.CurrentText));
            boardGo.SetActive(true);

            // Two reporters on mini-game C2: the C2 achievement (one step) and the Scientist one (three steps).
            GameObject Reporter(string achievementId)
            {
                var go = Inactive("Report" + achievementId);
                var report = go.AddComponent<ReportAchievementByGameIds>();
                report.gameIds = new List<string> { "C2" };
                report.unlockAchievementIds = new List<string> { achievementId };
                go.SetActive(true);
                return go;
            }
            var reportC2 = Reporter("C2");
            Reporter("Scientist");
            Frames(2);
            Assert.Equal(0f, Visitor.SaveData.Global.GetFloat("EAchieve_C2", 0));

            Visitor.GameSaveData.UnlockGame("C2");
            bool Achieved(string id) { SteamUserStats.GetAchievement(id, out bool achieved); return achieved; }
            // C2 has one step, so a single unlock is 100 and reaches Steam. Scientist has three,
            // so it stands at 100 / 3 and is not sent.
            Assert.Equal(100f, Visitor.SaveData.Global.GetFloat("EAchieve_C2", 0));
            Assert.True(Achieved("C2"));
            Assert.Equal(100f / 3, Visitor.SaveData.Global.GetFloat("EAchieve_Scientist", 0), 3);
            Assert.False(Achieved("Scientist"));

            // Re-enabling the reporter twice must not show the board again.
            reportC2.SetActive(false); reportC2.SetActive(true);
            reportC2.SetActive(false); reportC2.SetActive(true);
            // Long enough for both boards to show, wait out closeDelay and hide.
            Frames(300);
            Assert.Equal(new[] { "First Pill: You solved the first puzzle.", "Scientists: Scientists found: 1/3" }, shown);
            Assert.False(panel.activeSelf);
        }

        [Fact]
        public void PurchaseFailsAndGrantsNothingUntilTheStoreAnswersPaidThenTheProductIsOwnedAndCached()
        {
            SteamLogin(UserA);
            var events = new List<string>();
            IAPManager.On_ProductBuyFail += (id, error) => events.Add("fail " + id);
            IAPManager.On_ProductBuyComplete += id => events.Add("complete " + id);
            IAPManager.On_ProductResumeComplete += id => events.Add("restored " + id);
            IAPManager.Init();
            Frames(2);

            IAPManager.Purchase("FullGame");
            // Restoring with nothing bought raises no event.
            IAPManager.PurchaseRestore();
            Frames(2);
            Assert.Equal(new[] { "fail FullGame" }, events);
            Assert.False(IAPManager.CheckNonConsumableProductPurchase("FullGame"));
            // A failed purchase caches nothing.
            Assert.Equal("", Visitor.SaveData.Global.GetString("ProductDataCache_IOS", ""));

            StoreStandIn.AnswerPaidForTests("com.prinebex.game.fullgame");
            IAPManager.Purchase("FullGame");
            Frames(2);
            Assert.Equal("complete FullGame", events[^1]);
            // The store no longer answers paid, so ownership below comes from the cache.
            StoreStandIn.ResetForTests();
            Assert.True(IAPManager.CheckNonConsumableProductPurchase("FullGame"));
            Assert.Contains("com.prinebex.game.fullgame", Visitor.SaveData.Global.GetString("ProductDataCache_IOS", ""));
        }

        [Fact]
        public void NetworkProtectionDisablesTheGamesCanvasesWhenTheAuthorityRefuses()
        {
            using var server = StartServer();
            var canvas = new GameObject("Canvas", typeof(Canvas));
            var setting = Visitor.Settings.copyrightSetting;
            setting.authorityPath = server.Address + "api/getTaskTimingIsValid";
            setting.protectionMode = true;
            setting.copyrightMode = CopyrightSetting.CopyrightMode.Network;

            Visitor.Settings.Initialize();
            // The canvas stays on until the authority's answer arrives.
            Assert.True(canvas.activeSelf);
            Until(() => !canvas.activeSelf, 400);
        }

        [Fact]
        public void LocalProtectionDisablesAnExpiredBuildOnAProtectedPlatformButNotAFreshOne()
        {
            // The check runs only on a protected platform, so the platform is forced here.
            Application.platform = RuntimePlatform.WindowsPlayer;
            Visitor.Settings.copyrightSetting.protectionMode = true;
            var canvas = new GameObject("Canvas", typeof(Canvas));

            JsonUtility.FromJsonOverwrite("{\"buildTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"}", Visitor.Settings);
            Visitor.Settings.Initialize();
            Frames(1);
            Assert.True(canvas.activeSelf);

            // A build time long past counts as expired.
            JsonUtility.FromJsonOverwrite("{\"buildTime\":\"2000-01-01\"}", Visitor.Settings);
            Visitor.Settings.Initialize();
            Frames(1);
            Assert.False(canvas.activeSelf);
        }

        public override void Dispose()
        {
            // Platform, settings, store, Steam user and Steam statics are shared. They are put
            // back so later tests start clean.
            Application.platform = _platform;
            JsonUtility.FromJsonOverwrite(_savedSettings, _settings);
            StoreStandIn.ResetForTests();
            Environment.SetEnvironmentVariable("STEAM_USER_ID", null);
            ResetStatics(typeof(SteamManager));
            base.Dispose();
        }
    }
}
