using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;
using ObvaLor.UserLogin;
using PrineBex.AntiAddiction;
using PrineBex.Scripts.Enum;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The anti-addiction system against the compliance service stand-in, driven by the frame loop and its windows' buttons.</summary>
    public class AntiAddictionTests : GameTest
    {
        readonly Servers.Server _server;
        readonly AntiAddictionSystem _anti;

        public AntiAddictionTests()
        {
            _server = StartServer();
            Directory.CreateDirectory(DataPath);
            // The service reads its settings and holiday calendar from these files, so both are
            // written before any request reaches it.
            Servers.AntiAddictionService.SettingsFile = Path.Combine(DataPath, "anti-settings.json");
            Servers.AntiAddictionService.CalendarFile = Path.Combine(DataPath, "anti-holidays.json");
            Holidays();
            // Default for every test: a one-hour daily limit inside a window from 00:00:00 to
            // 23:59:59, so only the hour limit can stop play.
            ServiceSettings(dailySeconds: 3600, fromHour: 0, toHour: 23, toMinute: 59);
            AntiSetting.Instance.isAntiDataUrl = _server.Address + "anti/getAntiSetting";
            _anti = AntiAddictionSystem.Instance;
        }

        public override void Dispose()
        {
            _server.Dispose();
            base.Dispose();
        }

        /// <summary>The service's settings file: its shipped settings with one all-day rule for holidays and workdays alike, unless a holiday rule is given.</summary>
        void ServiceSettings(int dailySeconds, int fromHour, int toHour, int toMinute, int? holidaySeconds = null)
        {
            // Each call starts again from the shipped file, so a later call replaces all settings
            // from an earlier one instead of adding to them.
            var settings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "anti-settings.json")));
            // Later asserted as AgeTipType.Sixteen and shown by the age tip as "16+".
            settings["projects"]["Game"]["aboveAge"] = (int)AgeTipType.Sixteen;
            var general = settings["generalSettingData"];
            general["showPrivacy"] = false;
            general["playTimeText"] = "今日已游戏{0}秒";
            general["limitTimeTextRate"] = 1;
            // The end time takes second 59, so a window ends with the last second of its minute.
            // For example, toHour 23 and toMinute 59 give 23:59:59.
            JObject Rule(int[] modes, int seconds) => JObject.FromObject(new
            {
                limitMode = modes, limitCondition = 0,
                dayLimitData = new { setting = new
                {
                    isLimitAccumulative = true, limitAccumulativeValue = seconds, isLimitTimePeriod = true,
                    startTime = new { hour = fromHour, minute = 0, second = 0 },
                    endTime = new { hour = toHour, minute = toMinute, second = 59 },
                } },
            });
            // With a holiday limit, dailySeconds goes to the rule with mode 0 and the holiday
            // limit to the rule with mode 1. Without one, a single rule carries both modes.
            general["timeLimitSetting"]["settings"] = holidaySeconds == null
                ? new JArray(Rule(new[] { 0, 1 }, dailySeconds))
                : new JArray(Rule(new[] { 0 }, dailySeconds), Rule(new[] { 1 }, holidaySeconds.Value));
            File.WriteAllText(Servers.AntiAddictionService.SettingsFile, settings.ToString());
        }

        /// <summary>
        /// Dates are written as yyyy-MM-dd. With no days given, the calendar lists none.
        /// </summary>
        static void Holidays(params DateTime[] days)
            => File.WriteAllText(Servers.AntiAddictionService.CalendarFile, JObject.FromObject(new { holidays = Array.ConvertAll(days, d => d.ToString("yyyy-MM-dd")) }).ToString());

        /// <summary>An 18-digit ID number with its ISO 7064 MOD 11-2 check character.</summary>
        static string IdNumber(DateTime birthday)
        {
            // Characters 7 to 14 are the birthday as yyyyMMdd, which the registration reads back
            // as the stored birthday.
            string digits = "110101" + birthday.ToString("yyyyMMdd") + "123";
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            for (int i = 0; i < 17; i++) sum += (digits[i] - '0') * weights[i];
            // The weighted sum of the first 17 digits, mod 11, indexes the check character. A
            // remainder of 0 gives '1', 1 gives '0', and 2 gives 'X'.
            return digits + "10X98765432"[sum % 11];
        }

        /// <summary>
        /// Twelve years and one month ago, so the birthday has already passed this year and the age
        /// is 12.
        /// </summary>
        static readonly DateTime Minor = DateTime.Today.AddYears(-12).AddMonths(-1);
        static readonly DateTime Adult = DateTime.Today.AddYears(-30);

        static void Confirm(AddictionWarningWindow warning)
        {
            warning.confirmBtn.onClick.Invoke();
            Engine.Step();
        }

        void LoadSettings()
        {
            bool done = false;
            AntiAddictionSystem.OnLoadDataFinishHandle += () => done = true;
            _anti.InitSystem("");
            // Waits for the load-finished event raised by InitSystem. If the event is never
            // raised, this wait does not end.
            Until(() => done);
        }

        /// <summary>The unregistered player's warning leads to the real-name window, filled in and confirmed.</summary>
        static void Register(DateTime birthday)
        {
            // An unregistered player first gets the plain warning, and confirming it opens the
            // real-name form.
            Until(() => AddictionWarningWindow.IsOpen());
            Assert.Equal(WarningType.warning, Window<AddictionWarningWindow>().Type);
            Confirm(Window<AddictionWarningWindow>());
            var form = Window<AddictionRegisterWindow>();
            form.nameInput.text = "李四";
            form.idInput.text = IdNumber(birthday);
            form.confirmBtn.onClick.Invoke();
            // The form closes only when the ID is accepted; a refused ID leaves it open and this
            // wait does not end.
            Until(() => !AddictionRegisterWindow.IsOpen());
        }

        void StartAsMinor()
        {
            LoadSettings();
            _anti.StartSystem("u1");
            Register(Minor);
            // Registering as a minor opens the under-age warning, which must be confirmed before
            // play is counted.
            Confirm(Window<AddictionWarningWindow>());
        }

        /// <summary>
        /// Reads the file PlayerPrefs writes, so values are checked as saved on disk, not only in
        /// memory.
        /// </summary>
        static JObject SavedPrefs() => JObject.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));

        [Fact]
        public void SettingsComeFromTheServiceAndFromItsCacheWhenItIsDown()
        {
            LoadSettings();
            Assert.Equal(_server.Address + "anti/isHoliday", AntiSetting.Instance.isHolidayUrl);
            Assert.Equal(AgeTipType.Sixteen, AntiSetting.Instance.aboveAge);

            // With the server down, the settings come from the PlayerPrefs cache under
            // "SettingDataCache", so the same URL loads and no warning opens.
            _server.Dispose();
            // Cleared so InitSystem loads again instead of keeping the settings it already holds.
            _anti.settingData = null;
            LoadSettings();
            Assert.Equal(_server.Address + "anti/isHoliday", AntiSetting.Instance.isHolidayUrl);
            Assert.False(AddictionWarningWindow.IsOpen());

            // With both the service and the cache gone, loading fails. The warning shows the fetch
            // error and settingData stays null.
            PlayerPrefs.DeleteKey("SettingDataCache");
            _anti.settingData = null;
            // Called directly, because the test waits for the warning window, not for the finish
            // event.
            _anti.InitSystem("");
            Until(() => AddictionWarningWindow.IsOpen());
            Assert.Equal("获取防沉迷设置失败，请检查网络后重试", Window<AddictionWarningWindow>().messageText.text);
            Assert.Null(_anti.settingData);
        }

        [Fact]
        public void OnAPortraitScreenTheCanvasMatchesTheDesignWidth()
        {
            // A 1080×1920 portrait screen. The finally block puts back 1920×1080 even when the
            // assertion fails.
            Screen.SetResolution(1080, 1920, FullScreenMode.FullScreenWindow);
            try
            {
                LoadSettings();
                Assert.Equal(0, Window<AntiCanvas>().GetComponent<CanvasScaler>().matchWidthOrHeight);
            }
            finally { Screen.SetResolution(1920, 1080, FullScreenMode.FullScreenWindow); }
        }

        [Fact]
        public void RealNameRegistrationChecksTheIdNumberAndStoresItsBirthday()
        {
            LoadSettings();
            _anti.StartSystem("u1");
            Until(() => AddictionWarningWindow.IsOpen());
            Confirm(Window<AddictionWarningWindow>());
            var form = Window<AddictionRegisterWindow>();
            string id = IdNumber(Minor);
            form.nameInput.text = "张三";
            // The last character is always changed ('1' becomes '2', anything else becomes '1'),
            // so the check character is wrong.
            form.idInput.text = id.Substring(0, 17) + (id[17] == '1' ? '2' : '1');
            form.confirmBtn.onClick.Invoke();
            Until(() => Window<AntiMessageBoard>() != null);
            Assert.Equal("身份证号码校验位错误", Window<AntiMessageBoard>().messageText.text);
            Assert.True(AddictionRegisterWindow.IsOpen());
            Assert.False(_anti.IsRegistered);

            form.idInput.text = id;
            form.confirmBtn.onClick.Invoke();
            Until(() => !AddictionRegisterWindow.IsOpen());

            Assert.Equal(Minor.ToString("yyyy-MM-dd"), AntiSaveDB.BirthDay);
            Assert.Equal(Minor.ToString("yyyy-MM-dd"), (string)SavedPrefs()["AntiAddiction_BirthDay"]);
            Assert.Equal(12, _anti.CurrentAge);
            Assert.Equal(WarningType.underAgeWarning, Window<AddictionWarningWindow>().Type);
        }

        [Fact]
        public void AMinorsPlayTimeStartsAtLoginIsCountedAndSavedAndEndsAtTheDailyLimit()
        {
            // Today is a holiday in the service's calendar: the holiday rule (20 s) applies, not the workday one (none).
            Holidays(DateTime.Today);
            ServiceSettings(dailySeconds: 0, fromHour: 0, toHour: 23, toMinute: 59, holidaySeconds: 20);
            LoadSettings();
            ObvaLor.ServiceConfig.Instance.Url = _server.Address;
            // A new account name on every run.
            string account = "anti_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            bool registered = false;
            ObvaLor.Visitor.user.Register(new ObvaLor.AccountPasswordRegisterForm(account, "password1", "Kid"), r => registered = true, null);
            Until(() => registered);
            // Each window's non-public static OnLoad is invoked by reflection. If OnLoad is
            // renamed or removed, GetMethod returns null and Invoke throws.
            foreach (var window in new[] { typeof(UserLoginWindow), typeof(InformationWindow) })
                window.GetMethod("OnLoad", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
            AccountLoginSystem.Instance.StartSystem("Game", true);

            LoginAndAnti.OpenLoginWindow(null, null);
            var login = Window<UserLoginWindow>();
            login.account.SetInpuValue = account;
            login.passWord.SetInpuValue = "password1";
            login.agreementBtn.isOn = true;
            Press(login, "ConfirmBtn");
            Register(Minor);
            // The anti-addiction system takes the logged-in user's id.
            Assert.Equal(ObvaLor.Visitor.user.UserId, _anti.UserId);
            Confirm(Window<AddictionWarningWindow>());

            // 16 × 60 frames bring 15 counted seconds, saved to PlayerPrefs and shown through the
            // {0} of playTimeText.
            Frames(16 * 60);
            Assert.Equal(15, AntiSaveDB.PlaySeconds);
            Assert.Equal(15, (int)SavedPrefs()["AntiAddiction_PlaySeconds"]);
            Assert.Equal("今日已游戏15秒", Window<AntiTimeUI>().timeText.text);
            Assert.False(AddictionWarningWindow.IsOpen());

            // Another 16 × 60 frames pass the 20-second holiday limit.
            Frames(16 * 60);
            Assert.Equal(WarningType.timeEnd, Window<AddictionWarningWindow>().Type);
            Assert.Equal(AntiSetting.Instance.GeneralSetting.timeEndText, Window<AddictionWarningWindow>().messageText.text);
            Frames(20 * 60);
            // After about 52 s of frames in total, the saved count is still 30.
            Assert.Equal(30, AntiSaveDB.PlaySeconds);
            Window<AddictionWarningWindow>().confirmBtn.onClick.Invoke();
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void AMinorIsWarnedOffOutsideTheAllowedHours()
        {
            // The allowed window starts two hours from now and lasts half an hour, so the current
            // time is always outside it. For example, at 23:10 the window is 01:00:00 to 01:30:59.
            int allowedHour = (DateTime.Now.Hour + 2) % 24;
            ServiceSettings(dailySeconds: 3600, fromHour: allowedHour, toHour: allowedHour, toMinute: 30);
            StartAsMinor();
            Assert.True(_anti.IsInLimitTime);

            Frames(16 * 60);
            var warning = Window<AddictionWarningWindow>();
            Assert.Equal(WarningType.limitTime, warning.Type);
            Assert.Equal(AntiSetting.Instance.GeneralSetting.limitHourText, warning.messageText.text);
            warning.confirmBtn.onClick.Invoke();
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void AnAdultIsNeitherTimedNorCapped()
        {
            // A 20-second limit and a window from 00:00:00 to 00:00:59 would stop a minor almost
            // at once; an adult is not limited by either.
            ServiceSettings(dailySeconds: 20, fromHour: 0, toHour: 0, toMinute: 0);
            LoadSettings();
            _anti.StartSystem("u1");
            Register(Adult);

            Frames(40 * 60);
            Assert.True(_anti.IsAdult);
            Assert.Equal(0, AntiSaveDB.PlaySeconds);
            Assert.False(AddictionWarningWindow.IsOpen());
            Assert.True(_anti.CheckPayAvailable(1000000));
        }

        [Fact]
        public void AMinorsPurchaseIsRefusedAboveTheCapAndRecordedBelowIt()
        {
            StartAsMinor();

            // 5001 is over the per-purchase cap, and 5000 is allowed.
            Assert.False(_anti.CheckPayAvailable(5001));
            Assert.Equal(WarningType.limitPayOnce, Window<AddictionWarningWindow>().Type);
            Confirm(Window<AddictionWarningWindow>());
            for (int i = 0; i < 4; i++)
            {
                Assert.True(_anti.CheckPayAvailable(5000));
                // The check alone records nothing. Four checks and four records make 20000, not
                // 40000.
                _anti.RecordPayAmount(5000);
            }
            Assert.Equal(20000, (int)SavedPrefs()["AntiAddiction_PayAmount_Month"]);

            // With 20000 already spent this month, even 100 is refused, now by the monthly limit.
            Assert.False(_anti.CheckPayAvailable(100));
            Assert.Equal(WarningType.limitPayMonth, Window<AddictionWarningWindow>().Type);
        }

        [Fact]
        public void AMinorsPayTotalsAndPlayTimeStartAgainOnANewDayAndWeek()
        {
            StartAsMinor();
            _anti.RecordPayAmount(100);
            Frames(16 * 60);
            Assert.Equal(100, _anti.PayAmount(PayLimitType.Day));
            Assert.Equal(100, _anti.PayAmount(PayLimitType.Week));

            // Paid eight days ago (Monday is 1, Sunday 7); played on today's day of the month a year ago.
            DateTime paid = DateTime.Today.AddDays(-8);
            // Eight days back is always a different day and an earlier Monday-to-Sunday week, so
            // both totals restart.
            AntiSaveDB.PayYear = paid.Year;
            AntiSaveDB.PayMonth = paid.Month;
            AntiSaveDB.PayDay = paid.Day;
            AntiSaveDB.PayWeek = paid.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)paid.DayOfWeek;
            // A play day from a year ago counts as a new day, so the 100 seconds are dropped and
            // counting starts again from 0, not from 100.
            AntiSaveDB.PlayDay = DateTime.Today.AddYears(-1).ToString("yyyy-MM-dd");
            AntiSaveDB.PlaySeconds = 100;
            Frames(16 * 60);
            Assert.Equal(0, _anti.PayAmount(PayLimitType.Day));
            Assert.Equal(0, _anti.PayAmount(PayLimitType.Week));
            Assert.Equal(15, AntiSaveDB.PlaySeconds);
        }

        [Fact]
        public void OfflineTheLocalSettingsCapAMinorsPurchase()
        {
            var setting = AntiSetting.Instance;
            var local = setting.generalSettingData;
            try
            {
                var settings = JObject.Parse(File.ReadAllText(Servers.AntiAddictionService.SettingsFile));
                // Offline, the system uses AntiSetting's local settings, so the service's
                // generalSettingData is copied into them.
                setting.generalSettingData = JsonUtility.FromJson<AntiGeneralSettingData>(settings["generalSettingData"].ToString());
                setting.offlineMode = true;
                _anti.InitSystem("");
                // The birthday is set straight in AntiSaveDB, with no registration.
                AntiSaveDB.BirthDay = Minor.ToString("yyyy-MM-dd");

                Assert.False(_anti.CheckPayAvailable(5001));
                Assert.Equal(WarningType.limitPayOnce, Window<AddictionWarningWindow>().Type);
            }
            finally
            {
                // AntiSetting.Instance is shared, so its local settings and the offline flag are
                // put back even when an assertion fails.
                setting.generalSettingData = local;
                setting.offlineMode = false;
            }
        }

        [Fact]
        public void AgeTipPrivacyAndContactButtonsOpenTheirWindows()
        {
            var platform = Application.platform;
            var culture = CultureInfo.CurrentUICulture;
            try
            {
                Application.platform = RuntimePlatform.WindowsPlayer;
                CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
                LoadSettings();

                // Built inactive so that button and icons are set before AgeTipButton first runs;
                // Frames(1) lets it start.
                var ageTip = Inactive("AgeTip");
                var ageButton = ageTip.AddComponent<Button>();
                ageTip.AddComponent<Image>();
                var tip = ageTip.AddComponent<AgeTipButton>();
                tip.button = ageButton;
                tip.icons = new Sprite[3];
                ageTip.SetActive(true);
                Frames(1);
                ageButton.onClick.Invoke();
                // "16+" comes from the aboveAge value written in ServiceSettings.
                Assert.Equal("16+", Window<AgeTipWindow>().ageText.text);
                Window<AgeTipWindow>().closeBtn.onClick.Invoke();

                var privacyButton = new GameObject("Privacy").AddComponent<Button>();
                // The listener is added by hand, so the click reaches AntiPrivacyButton.OnClick.
                privacyButton.onClick.AddListener(privacyButton.gameObject.AddComponent<AntiPrivacyButton>().OnClick);
                privacyButton.onClick.Invoke();
                Assert.Equal(AddictionPrivacyWindow.WINDOW_NAME, AntiGUIControl.CurrentWindowName);
                Window<AddictionPrivacyWindow>().agreeBtn.onClick.Invoke();
                Assert.True(AntiSaveDB.HasAgreePrivacy);

                var contact = new GameObject("Contact");
                var contactButton = new GameObject("Button").AddComponent<Button>();
                // The button is a child of the object that gets ContactInformationBtn, and it is
                // parented before the component is added.
                contactButton.transform.SetParent(contact.transform);
                contact.AddComponent<ContactInformationBtn>();
                contactButton.onClick.Invoke();
                Assert.Equal(AntiMessageBoxWindow.WINDOW_NAME, AntiGUIControl.CurrentWindowName);
                Assert.Equal("客服邮箱：service@server.example", Window<AntiMessageBoxWindow>().messageText.text);
            }
            finally
            {
                Application.platform = platform;
                CultureInfo.CurrentUICulture = culture;
            }
        }
    }
}
