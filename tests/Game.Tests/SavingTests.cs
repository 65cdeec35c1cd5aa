using System.IO;
using System.Linq;
using PrineBex;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SavingTests : GameTest
    {
        string SaveFolder => Path.Combine(DataPath, "savedatas");

        /// <summary>The services FrameWork.OnInitialized sets up, then the login (the default flow, saving in the data folder) and the rest of MonsterFrameWork.SucceedLogin.</summary>
        static void StartAndLogin()
        {
            Services();
            // The default flow saves straight into the data folder.
            Visitor.LoginFlow = new DefaultLoginFlow();
            LogIn();
            Visitor.Localization.Init(Visitor.UserData.LanguageId, LanguageId.None, LanguageId.English);
        }

        [Fact]
        public void GameDataIsAutoSavedAfterItsIntervalAndReadBackByTheNextStart()
        {
            StartAndLogin();
            Visitor.GameSaveData.AddProp("Key");
            Visitor.GameSaveData.UnlockGame("C2");
            Singleton<MiniGameInputSaveData>.Instance.SetData("C19", "abc");
            string file = Path.Combine(SaveFolder, "savedata.sav");

            // At 60 frames a second, nothing is written by 4 s and the data is written by 6 s, so
            // the interval falls between them.
            Frames(4 * 60);
            Assert.DoesNotContain("Key", File.ReadAllText(file));
            Frames(2 * 60);
            Assert.Contains("Key", File.ReadAllText(file));

            // NewRun stands for a restart; the next start must read the data back from the file.
            NewRun();
            StartAndLogin();
            Assert.True(Visitor.GameSaveData.HasProp("Key"));
            Assert.True(Visitor.GameSaveData.GameIsUnLock("C2"));
            Assert.Equal("abc", Singleton<MiniGameInputSaveData>.Instance.GetData("C19", ""));
        }

        [Fact]
        public void SlotSavedFromTheSlotViewIsListedWithItsPictureLoadedBackAndDeleted()
        {
            StartAndLogin();
            Visitor.View.ChangeView(ExampleSaveSlot.Instance);
            Frames(5);
            var view = ExampleSaveSlot.Instance.Asset.transform;
            var row = view.Find("SlotModule/SlotParent").GetChild(0);
            T Get<T>(Transform root, string path) where T : Component => root.Find(path).GetComponent<T>();
            // The slot row's empty text, shown until a slot is saved and again after it is
            // deleted.
            Assert.Equal("空空如也", Get<Text>(row, "DescText").text);
            Assert.False(row.Find("Button-Load").gameObject.activeSelf);

            Get<InputField>(view, "InputField").text = "hello";
            // SaveBtn stores the input text in the save data before the slot copies it.
            Get<Button>(view, "SaveBtn").onClick.Invoke();
            Get<Button>(row, "Button-Save").onClick.Invoke();
            Frames(2);

            Assert.StartsWith("Slot1_", Get<Text>(row, "DescText").text);
            Assert.True(row.Find("Button-Load").gameObject.activeSelf);
            Assert.NotNull(Get<RawImage>(row, "Icon").texture);
            Assert.True(File.Exists(Path.Combine(SaveFolder, "savedata_Slot1.sav")));
            Assert.True(File.Exists(Path.Combine(SaveFolder, "capture", "Slot1.png")));
            Assert.Contains("Slot1", File.ReadAllText(Path.Combine(SaveFolder, "slotDescription.sav")));

            Visitor.SaveData.SetData("Test", "changed");
            // Loading the slot replaces the changed value with the saved hello.
            Get<Button>(row, "Button-Load").onClick.Invoke();
            Assert.Equal("测试数据：hello", Get<Text>(view, "DataText").text);

            Get<Button>(row, "Button-Delete").onClick.Invoke();
            Assert.Equal("空空如也", Get<Text>(row, "DescText").text);
            Assert.False(File.Exists(Path.Combine(SaveFolder, "savedata_Slot1.sav")));
        }

        [Fact]
        public void DesEncryptedSaveFileHoldsNoPlainValuesAndLoadsBack()
        {
            var save = new SaveDataForFile("", DataPath, "secret", new SaveSettingForFile { encryptType = EncryptType.DES });
            save.LoadData(null, null);
            save.SetString("Name", "PlainValue");
            save.SetInt("Count", 42);
            save.SaveDataNow();

            string text = File.ReadAllText(Path.Combine(SaveFolder, "secret.sav"));
            // Keys and values are both encrypted, so neither appears in the file text.
            Assert.DoesNotContain("Name", text);
            Assert.DoesNotContain("PlainValue", text);
            Assert.DoesNotContain("Count", text);

            var again = new SaveDataForFile("", DataPath, "secret", new SaveSettingForFile { encryptType = EncryptType.DES });
            again.LoadData(null, null);
            Assert.Equal("PlainValue", again.GetString("Name"));
            Assert.Equal(42, again.GetInt("Count"));
        }

        [Fact]
        public void MissingSaveLoadsAsEmptyAndAnUnreadableSaveIsBackedUpBeforeLoading()
        {
            var missing = new SaveDataForFile("", DataPath, "savedata", new SaveSettingForFile { autoBackup = true });
            bool loaded = false;
            missing.LoadData(slot => loaded = true, null);
            Assert.True(loaded);
            // A missing file still runs the load callback and gives an empty object.
            Assert.Equal("{}", missing.JsonData);

            File.WriteAllText(Path.Combine(SaveFolder, "broken.sav"), "{not json");
            var broken = new SaveDataForFile("", DataPath, "broken", new SaveSettingForFile { autoBackup = true });
            // The first commit's load of an unreadable file throws after the backup is made; only the backup is checked.
            Record.Exception(() => broken.LoadData(null, null));
            // Single also checks that exactly one backup was made.
            var backup = Directory.GetFiles(Path.Combine(DataPath, "savedatas_backup"), "broken_*.sav").Single();
            Assert.Equal("{not json", File.ReadAllText(backup));
        }

        [Fact]
        public void SaveThatCannotBeWrittenReportsItsSlotAndTheReason()
        {
            Directory.CreateDirectory(DataPath);
            // A plain file at the folder's path makes every write under it fail.
            File.WriteAllText(Path.Combine(DataPath, "blocked"), "");
            var save = new SaveDataForFile("", Path.Combine(DataPath, "blocked"), "savedata");
            save.LoadData(null, null);
            string failedSlot = null, reason = null;
            save.SaveSlot("Slot1", null, null, (slot, why) => { failedSlot = slot; reason = why; });
            Assert.Equal("Slot1", failedSlot);
            Assert.False(string.IsNullOrEmpty(reason));
        }

        [Fact]
        public void SlotSaveAskedForWhileAnotherRunsIsDroppedAndTheRunningOneReportsToItsOwnCaller()
        {
            var save = new SaveDataForFile("", DataPath, "savedata");
            save.LoadData(null, null);
            var calls = new System.Collections.Generic.List<string>();
            // This second save is requested while Slot1 is saving. It is dropped, and its callback
            // never runs.
            save.OnSavingHandle += slot => save.SaveSlot("Slot2", null, s => calls.Add("second " + s), null);
            save.SaveSlot("Slot1", null, s => calls.Add("first " + s), null);
            Assert.Equal(new[] { "first Slot1" }, calls);
        }

        [Fact]
        public void VolumeAndLanguageSetInTheSettingWindowAreStoredInTheGlobalSaveAndApplied()
        {
            StartAndLogin();
            SettingWindow.Show(new SettingWindow.Param { uiType = SettingWindow.UIType.Setting });
            Frames(5);
            var module = SettingWindow.Instance.Asset.GetComponentInChildren<SettingModule>();
            Assert.True(module.gameObject.activeInHierarchy);
            // The music volume starts at 0.6 before the window changes it.
            Assert.Equal(0.6f, module.musicSlider.value);

            module.musicSlider.value = 0.25f;
            module.audioSlider.value = 0.35f;
            module.isOpenMiniGameTips.isOn = true;
            // Dropdown entry 0 is English.
            module.languageDropdown.value = 0;

            Assert.Equal(0.25f, Visitor.Audio.Music.VolumeFactor);
            Assert.Equal(0.35f, Visitor.Audio.Sound.VolumeFactor);
            Assert.Equal(LanguageId.English, Visitor.Localization.CurrentLanguage);
            Visitor.SaveData.Global.SaveDataNow();
            string settings = File.ReadAllText(Path.Combine(SaveFolder, "settings.sav"));
            Assert.Contains("\"MusicVolume\":\"0.25\"", settings);
            Assert.Contains("\"SoundVolume\":\"0.35\"", settings);
            Assert.Contains("\"Current_Language\":\"10\"", settings);
            Assert.Contains("\"Current_UseTips\"", settings);

            // Closed, then shown again without a param, the window still closes.
            var window = SettingWindow.Instance;
            // On the second pass the window is reopened through Visitor.Window, without a param.
            for (int i = 0; i < 2; i++)
            {
                Frames(120);
                window.GetComponent<Button>("Content/CloseBtn").onClick.Invoke();
                Frames(120);
                Assert.False(window.IsOpen);
                if (i == 0) Visitor.Window.Open(window);
            }
        }

        [Fact]
        public void DisplayModuleAppliesTheChosenResolutionAndScreenMode()
        {
            StartAndLogin();
            var module = Object.Instantiate(Resources.Load<GameObject>("UI/DisplayModule"), Visitor.Adaption.RootCanvas.transform).GetComponent<DisplayModule>();
            module.gameObject.SetActive(true);
            Frames(2);

            module.screenModeSwitch.turnRight.onClick.Invoke();
            Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
            module.resolutionSwitch.turnLeft.onClick.Invoke();
            // One step left from the 1920 x 1080 start gives 1366 x 768, still windowed.
            Assert.Equal((1366, 768), (Screen.width, Screen.height));
            Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
            module.vsyncToggle.isOn = !module.vsyncToggle.isOn;
            Assert.Equal(module.vsyncToggle.isOn ? 1 : 0, QualitySettings.vSyncCount);

            // A 1440 x 900 display lists 800, 1280 and 1366 wide and starts on the widest.
            (Display.main.systemWidth, Display.main.systemHeight) = (1440, 900);
            Screen.SetResolution(1440, 900, FullScreenMode.FullScreenWindow);
            var narrow = Object.Instantiate(Resources.Load<GameObject>("UI/DisplayModule"), Visitor.Adaption.RootCanvas.transform).GetComponent<DisplayModule>();
            narrow.gameObject.SetActive(true);
            Frames(2);
            narrow.screenModeSwitch.turnRight.onClick.Invoke();
            Assert.Equal((1366, 768, FullScreenMode.Windowed), (Screen.width, Screen.height, Screen.fullScreenMode));
        }

        public override void Dispose()
        {
            // Resolution, display size and vsync are shared. They are restored to 1920 x 1080 with
            // vsync 1, the display test's starting point.
            Screen.SetResolution(1920, 1080, FullScreenMode.FullScreenWindow);
            (Display.main.systemWidth, Display.main.systemHeight) = (1920, 1080);
            QualitySettings.vSyncCount = 1;
            base.Dispose();
        }
    }
}
