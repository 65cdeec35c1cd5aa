/*
 * Runs a single scene-persistent component that limits play time and spending by player age,
 * registration and holiday status. InitSystem builds the UI canvas and loads settings from the
 * server, falling back to a PlayerPrefs cache when the request fails. StartSystem then runs
 * DelayCheck, which fetches the holiday mode, picks a time-limit setting and opens the
 * registration or warning windows. While a registered player is limited, Update adds play time in
 * chunks of more than 15 seconds, saves it and rechecks the play budget, curfew and pay periods.
 * Birthday, guest flag, play seconds and pay totals live in AntiSaveDB, and age is worked out from
 * the stored birthday on each read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrineBex.AntiAddiction;
using PrineBex.Scripts.Enum;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Networking;

public class AntiAddictionSystem : MonoBehaviour
{
    /// <summary>
    /// Set only by the Instance getter, so a component placed in a scene by hand is not picked up
    /// here.
    /// </summary>
    private static AntiAddictionSystem _instance;

    public delegate void SimpleHandle();

    public delegate void LoadDataHandle();

    public static event SimpleHandle OnPlayTimeChanged;
    public static event SimpleHandle OnTimeUIStateChanged;
    /// <summary>
    /// Raised after each completed settings request, whether the data came from the server, came
    /// from the cache or failed to load.
    /// </summary>
    public static event LoadDataHandle OnLoadDataFinishHandle;
    public static event SimpleHandle OnBusyStateChanged;
    /// <summary>
    /// Time.time at the end of the last counted chunk; 0 means no chunk has started, so the first
    /// limited Update only records the time.
    /// </summary>
    private float lastTime;

    /// <summary>
    /// Set once the time-end warning has opened, which stops Update from counting more time;
    /// nothing in this class clears it.
    /// </summary>
    private bool isTimeEnd;
    private bool _isHoliday;
    private bool _hasInit;
    private AntiData _antiData;
    private AntiCanvas _antiCanvas;

    public static AntiAddictionSystem Instance
    {
        get
        {
            // Unity's == null is also true for a destroyed component, so a destroyed instance is
            // replaced by a new GameObject, and its Awake makes it persist across scenes.
            if (_instance == null)
            {
                GameObject go = new GameObject(nameof(AntiAddictionSystem));
                _instance = go.AddComponent<AntiAddictionSystem>();
            }

            return _instance;
        }
    }

    public bool HasInit => _hasInit;
    public AntiSettingData settingData;
    /// <summary>
    /// Chosen by CheckTimeLimit from the holiday mode and stays null until a holiday request
    /// succeeds, which keeps Update from counting and hides the time UI.
    /// </summary>
    public AntiTimeLimitSetting timeLimitData;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (timeLimitData == null) return;
        if (IsTimeLimit && !isTimeEnd && IsRegistered)
        {
            // Elapsed time is cut to whole seconds when it is added, so a 15.8 s chunk adds 15 and
            // the fraction is dropped. CheckDay runs first, so a chunk that crosses midnight
            // counts toward the new day.
            if (lastTime <= 0) lastTime = Time.time;
            float elapsed = Time.time - lastTime;
            if (elapsed > 15)
            {
                lastTime = Time.time;
                CheckDay();
                PlayedSeconds += (int) elapsed;
                AntiSaveDB.SaveNow();
                TimeChanged();
            }
        }
    }

    /// <summary>
    /// 防沉迷时间UI状态改变时触发
    /// </summary>
    void TimeUIStateChange()
    {
        if (OnTimeUIStateChanged != null)
        {
            OnTimeUIStateChanged.Invoke();
        }
    }

    /// <summary>
    /// 防沉迷时间改变时触发
    /// </summary>
    void TimeChanged()
    {
        if (OnPlayTimeChanged != null)
        {
            OnPlayTimeChanged.Invoke();
        }

        // Listeners are told first, then the play budget, curfew and pay-period rollover are
        // checked in that order.
        CheckTimeEnd();
        CheckTimeLimitQuantum();
        CheckPayDate();
    }

    /// <summary>
    /// 检查体验时间是否耗尽
    /// </summary>
    public void CheckTimeEnd()
    {
        if (!timeLimitData.isLimitAccumulative) return;
        // Runs before RemainSeconds is read so that a new day's zeroed counter is used.
        CheckDay();
        if (IsTimeLimit && RemainSeconds <= 0 && !AddictionRegisterWindow.IsOpen())
        {
            // isTimeEnd is set only if Open reports success, so a window that did not open is
            // tried again on the next chunk.
            if (AddictionWarningWindow.Open(WarningType.timeEnd))
            {
                this.isTimeEnd = true;
            }
        }
    }

    /// <summary>
    /// Returns true when the curfew warning was opened for a non-adult inside the limited hours. It
    /// is skipped while the registration window is open and opens again on every chunk that is
    /// still inside the curfew.
    /// </summary>
    bool CheckTimeLimitQuantum()
    {
        if (!timeLimitData.isLimitTimePeriod) return false;
        if (!IsAdult && IsInLimitTime)
        {
            if (AddictionRegisterWindow.IsOpen()) return false;
            AddictionWarningWindow.Open(WarningType.limitTime);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 初始化成功后，主动请求状态
    /// </summary>
    public void InvokeCheckTimeLimitState(float time = 1f)
    {
        // The target is looked up by name, so renaming CheckTimeLimitState breaks this call
        // without a compile error.
        this.Invoke("CheckTimeLimitState", time);
    }

    /// <summary>
    /// 主动请求状态, 配置实名窗口的次数
    /// </summary>
    public void CheckTimeLimitState()
    {
        if (timeLimitData != null)
        {
            CheckShowTime();
            CheckTimeEnd();
            CheckTimeLimitQuantum();
        }
        else
        {
            // No time-limit data means the holiday request failed or no setting matched its mode.
            AddictionWarningWindow.Open(WarningType.noData);
        }
    }

    /// <summary>
    /// 请求节假日信息
    /// </summary>
    IEnumerator RequestHoliday()
    {
        Debug.Log($"开始请求节假日信息");
        string url = AntiSetting.Instance.isHolidayUrl;
        WWW www = new WWW(url);
        yield return www;
        // Any body other than exactly "0" counts as a holiday.
        _isHoliday = www.text != "0";
        Debug.Log($"今天是否是节假日：" + _isHoliday + "=====" + www.text);
        CheckTimeEnd();
        CheckShowTime();
    }

    /// <summary>
    /// 是否启用防沉迷功能
    /// </summary>
    public static bool IsEnable => IsPlatformEnable && IsLanguageEnable;

    /// <summary>
    /// Only Chinese and ChineseSimplified enable the system; ChineseTraditional does not.
    /// </summary>
    public static bool IsLanguageEnable => Application.systemLanguage == SystemLanguage.Chinese
                                           || Application.systemLanguage == SystemLanguage.ChineseSimplified;
    

    public static bool IsFullDisplay()
    {
        float heigth = Screen.height;
        float width = Screen.width;
        bool isLandscape = width > heigth;
        float longWidth = width > heigth ? width : heigth;
        float shortWidth = isLandscape ? heigth : width;
        // Long side over short side. For example, 2436x1125 gives about 2.17, which is true, and
        // 1920x1080 gives about 1.78, which is false.
        return longWidth * 1.0f / shortWidth > 1.86f;
    }
    

    /// <summary>
    /// 是否是支持的平台
    /// </summary>
    public static bool IsPlatformEnable
    {
        get
        {
            // The macOS editor and any platform not listed leave the system disabled.
            return Application.isMobilePlatform || Application.platform == RuntimePlatform.OSXPlayer ||
                   Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor;
        }
    }
    

    /// <summary>
    /// 初始化防沉迷系统
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="parent"></param>
    /// <param name="antiData"></param>
    public void InitSystem(string userId = "", Transform parent = null, AntiData antiData = null)
    {
        Debug.Log($"Init {nameof(AntiAddictionSystem)}");
        if (_hasInit)
        {
            // A repeat call only fetches the settings again and keeps the existing canvas, data
            // and user id.
            Debug.LogError("已经初始化过了");
            StartCoroutine(LoadSettingData(InitSettingData, InitSettingDataFail));
            return;
        }

        if (string.IsNullOrEmpty(AntiSetting.Instance.projectName))
        {
            Debug.LogError("请填写项目名称AntiSetting.projectName(需要先在公司后台注册)");
            // This returns before _hasInit is set, so a later call can try again once the name is
            // filled in.
            return;
        }

        _antiData = antiData;
        if (_antiData == null)
        {
            _antiData = new AntiData();
            // These defaults become the canvas scaler's reference resolution in AntiCanvas.Adjust.
            _antiData.devWidth = 1920;
            _antiData.devHeight = 1080;
            _antiData.userId = userId;
        }

        CreateCanvas(parent);

        // Set before any settings load, so HasInit is true in offline mode and after a failed
        // load, and from then on CheckPayAvailable enforces limits.
        _hasInit = true;

        // 如果开启离线模式则不加载设置数据
        if (AntiSetting.Instance.IsOfflineMode) return;
        
        StartCoroutine(LoadSettingData(InitSettingData, InitSettingDataFail));
    }
    /// <summary>
    /// 初始化防沉迷设置数据
    /// </summary>
    void InitSettingData(string downloadHandler_text)
    {
        AntiSettingResponse response = JsonUtility.FromJson<AntiSettingResponse>(downloadHandler_text);
        Debug.Log(response.data.ToString());
        settingData = new AntiSettingData();
        settingData.projectSettingData = response.data.projectSettingData;
        settingData.generalSettingData = response.data.generalSettingData;
        // The raw text is cached so that a later failed request can replay it through this same
        // method.
        PlayerPrefs.SetString("SettingDataCache", downloadHandler_text);
    }

    void InitSettingDataFail()
    {
        AddictionWarningWindow.Open(WarningType.failAnitSettingData);
    }

    /// <summary>
    /// 启动防沉迷系统（初始化成功后调用）
    /// </summary>
    public void StartSystem(string userId = null)
    {
        Debug.Log($"Start {nameof(AntiAddictionSystem)}");
        if (!string.IsNullOrEmpty(userId))
        {
            // Null or empty keeps the id from InitSystem, and InitSystem must have run so that
            // _antiData exists.
            _antiData.userId = userId;
        }
        
        this.Invoke("StartDelayCheck", 1f);
    }

    public void OpenKindTipsWindow(Action action)
    {
        // A null action is allowed, and the window then just closes with nothing run.
        AddictionKindTipsWindow.Open(KindTipsType.warning, () => action?.Invoke());
    }

    /// <summary>
    /// 防沉迷请求依赖
    /// </summary>
    public void StartDelayCheck()    {
        
        // 是否启用未成年人游戏模拟
        if (AntiSetting.Instance.IsApplyAuditMode && !IsAdult)
        {
            // In audit mode a player who is not an adult first sees the under-age tip, and the
            // holiday check starts only from that window's callback.
            AddictionKindTipsWindow.Open(KindTipsType.underAgeWarning, 
                () => StartCoroutine(DelayCheck()));
        }
        else
        {
            StartCoroutine(DelayCheck());
        }
    }

    /// <summary>
    /// 重新检查防沉迷
    /// </summary>
    public void RestartSystem()
    {
        StartDelayCheck();
    }

    /// <summary>
    /// 设置自定义存储
    /// </summary>
    /// <param name="saveFile"></param>
    public void SetCustomSaveFile(AntiBaseSaveFile saveFile)
    {
        AntiSaveSystem.SetCustomSaveFile(saveFile);
    }

    void CreateCanvas(Transform parent)
    {
        // Needs a prefab named AntiCanvas under Resources that has an AntiCanvas component.
        GameObject go = Instantiate(Resources.Load<GameObject>("AntiCanvas"));
        _antiCanvas = go.GetComponent<AntiCanvas>();
        _antiCanvas.Adjust(_antiData);
        
        if (parent != null)
        {
            _antiCanvas.transform.parent = parent;
        }

        // DontDestroyOnLoad only affects root objects, so when a parent was given, the canvas
        // lives as long as that parent.
        DontDestroyOnLoad(_antiCanvas);

        if (EventSystem.current == null)
        {
            // Window buttons need an EventSystem, so one with a standalone input module is created
            // when the scene has none.
            var eventSys = new GameObject("EventSystem").AddComponent<EventSystem>();
            eventSys.gameObject.AddComponent<StandaloneInputModule>();
            DontDestroyOnLoad(eventSys);
        }

        AntiGUIControl.Internal_Init(_antiCanvas.windowLayer);
        // Subscribed once per CreateCanvas call, which happens only on the first successful
        // InitSystem.
        AntiGUIControl.On_WindowChangeHandle += OnWindowChanged;
    }

    void OnWindowChanged()
    {
        // Lets listeners read IsBusy again whenever the open window changes.
        OnBusyStateChanged?.Invoke();
    }

    /// <summary>
    /// 打开隐私协议窗口
    /// </summary>
    public void ShowPrivacy()
    {
        AddictionPrivacyWindow.Open();
    }

    void CheckShowPrivacy()
    {
        if (AntiSetting.Instance.showPrivacy && !AntiSaveDB.HasAgreePrivacy)
        {
            ShowPrivacy();
        }
    }

    IEnumerator LoadSettingData(UnityAction<string> success, UnityAction fail)
    {
        var json = JsonUtility.ToJson(new AntiSettingRequestFormData(AntiSetting.Instance.projectName));
        Debug.Log(json);
        // Posts the project name as JSON. The upload handler is then replaced by a raw upload of
        // the same JSON bytes with a JSON content type, and the request times out after 30
        // seconds.
        UnityWebRequest antiSettingRequest = UnityWebRequest.Post(AntiSetting.Instance.isAntiDataUrl, json);
        byte[] postBytes = System.Text.Encoding.Default.GetBytes(json);

        // patch: 添加root证书", CA | "添加h5 平台", CA ,添加证书文件的属性build CA 
        antiSettingRequest.certificateHandler = new CertHandler();
        antiSettingRequest.uploadHandler = new UploadHandlerRaw(postBytes);
        antiSettingRequest.SetRequestHeader("Content-Type", "application/json");  //必须，表示发送的数据类型为JSON
        antiSettingRequest.timeout = 30;// 超时时间

        yield return antiSettingRequest.SendWebRequest();
        if (antiSettingRequest.isDone)
        {
            if (antiSettingRequest.isHttpError || antiSettingRequest.isNetworkError)
            {
                Debug.LogError("isAntiDataUrl:" + AntiSetting.Instance.isAntiDataUrl);
                Debug.LogError(antiSettingRequest.error);
                // On failure the last successful response is replayed through success, and fail
                // runs only when nothing has been cached.
                if(PlayerPrefs.HasKey("SettingDataCache"))
                { 
                    success?.Invoke(PlayerPrefs.GetString("SettingDataCache"));
                }
                else
                {
                    fail?.Invoke();
                }
                
            }
            else
            {
                success?.Invoke(antiSettingRequest.downloadHandler.text);
            }

            // Fires whether the data came from the server, came from the cache or failed.
            OnLoadDataFinishHandle?.Invoke();
        }

        
    }

    IEnumerator DelayCheck()
    {
        // Adults skip the holiday request and the time-limit setup and go straight to the privacy
        // check.
        if (!IsAdult)
        {
            string url = AntiSetting.Instance.isHolidayUrl;
            var holidayRequest = UnityWebRequest.Get(url);

            // patch: 添加root证书", CA | "添加h5 平台", CA ,添加证书文件的属性build CA 
            holidayRequest.certificateHandler = new CertHandler();
            holidayRequest.timeout = 30; // 超时时间
            yield return holidayRequest.SendWebRequest();
            if (holidayRequest.isDone)
            {
                if (holidayRequest.isHttpError || holidayRequest.isNetworkError)
                {
                    Debug.LogError("isHolidayUrl:" + url);
                    Debug.LogError(holidayRequest.error);
                    // On failure the time-limit data is left as it was, so on a first run it stays
                    // null.
                    AddictionWarningWindow.Open(WarningType.failHolidayData);
                }
                else
                {
                    var holidayData = JsonUtility.FromJson<HolidayData>(holidayRequest.downloadHandler.text);
                    int holidayMode = holidayData.result;
                    Debug.Log($"holidayMode:{holidayMode}");
                    // Turns curfew back on for the previously chosen setting before a new one is
                    // picked.
                    RestoreLimitTimePeriod();
                    CheckTimeLimit(holidayMode);
                    CheckPayDate();
                }
            }
        }

        // Runs last for every player, even after a failed holiday request.
        CheckShowPrivacy();
    }

    public void CheckTimeLimit(int holidayMode)
    {
        timeLimitData = GetTimeLimitData(AntiSetting.Instance.timeLimitSetting, holidayMode);
        // Guests count as registered and go straight to the state checks.
        if (!IsRegistered)
        {
            if (AntiSetting.Instance.IsApplyAuditMode)
            {
                Instance.CheckRegister();
            }
            else
            {
                AddictionWarningWindow.Open(WarningType.warning);
            }
        }
        else
        {
            CheckTimeLimitState();
        }
    }

    /// <summary>
    /// Returns the first setting whose limitMode contains holidayMode. Condition 0 uses one setting
    /// for every day. Condition 1 matches today's DayOfWeek value (Sunday 0 to Saturday 6) against
    /// each entry's week list. For example, mode 2 on a Wednesday returns the first condition-1
    /// entry that lists 3. A null day setting or no weekday match moves on to the next setting, and
    /// null means nothing matched.
    /// </summary>
    AntiTimeLimitSetting GetTimeLimitData(AntiTimeLimitData limitData, int holidayMode)
    {
        DateTime now = DateTime.Now;
        int nowWeekIndex = DateTime.Now.DayOfWeek.GetHashCode();
        foreach (var setting in limitData.settings)
        {
            if (setting.limitMode.Contains(holidayMode))
            {
                switch (setting.limitCondition)
                {
                    case 0:
                    {
                        if (setting.dayLimitData == null) continue;
                        return setting.dayLimitData.setting;
                    }
                    case 1:
                    {
                        if (setting.weekLimitData != null)
                        {
                            foreach (var day in setting.weekLimitData.weekDataList)
                            {
                                if (day.week.Contains(nowWeekIndex))
                                {
                                    return day.setting;
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 检查显示防沉迷时间文本
    /// </summary>
    void CheckShowTime()
    {
        if (IsTimeLimit)
        {
            // The remaining-time UI goes on the canvas top layer for guests and for every player
            // who is not an adult.
            AntiTimeUI.Create(Instance.AntiUILayer);
        }
    }

    /// <summary>
    /// 清理用户防沉迷信息
    /// </summary>
    public void CleanAllInfo()
    {
        AntiSaveDB.CleanPlayInfo();
        CleanRegisterInfo();
        CleanPayInfo();
    }
    
    public void CleanRegisterInfo()
    {
        // An empty birthday makes IsRegistered false unless the guest flag is set.
        AntiSaveDB.BirthDay = "";
        AntiSaveDB.SaveNow();
    }

    public void CleanPayInfo()
    {
        AntiSaveDB.PayAmount_Day = 0;
        AntiSaveDB.PayAmount_Month = 0;
        AntiSaveDB.PayAmount_Year = 0;
        AntiSaveDB.PayAmount_Week = 0;
        AntiSaveDB.PayAmount_Permanent = 0;
        AntiSaveDB.SaveNow();
    }

    

    public void CheckDay()
    {
        string saveDay = AntiSaveDB.PlayDay;
        //如果游玩时间超过一天
        if (string.IsNullOrEmpty(saveDay) || (DateTime.Parse(saveDay).Date != DateTime.Now.Date))
        {
            string newDay = DateTime.Now.ToString("yyyy-MM-dd");
            Debug.Log("保存游玩天数：" + newDay);
            AntiSaveDB.PlayDay = newDay;
            AntiSaveDB.PlaySeconds = 0;
            AntiSaveDB.SaveNow();
        }
    }

    public void CheckRegister()
    {
        if (!IsAdult)
        {
            // Guests count as registered, so the IsGuest test is needed to offer them
            // registration.
            if (!IsRegistered || IsGuest)
            {
                AddictionRegisterWindow.Open();
            }
        }
    }

    /// <summary>
    /// 检查是否可以充值, 返回false代表受防沉迷系统限制
    /// </summary>
    public bool CheckPayAvailable(int amount)
    {
        // Every purchase is allowed before init, refused for guests, allowed for adults and
        // refused for unregistered players. After that, each limit from once to permanent is
        // checked in turn, where a negative limit means none, and the first one exceeded opens its
        // warning. For example, a day limit of 200 with 150 spent refuses 60, because 210 is over
        // 200.
        if (!_hasInit) return true;

        if (IsGuest)
        {
            return false;
        }
        
        if (IsAdult)
        {
            return true;
        }
        if (!IsRegistered)
        {
            return false;
        }

        int singleLimit = CurrentLimitPayAmount(PayLimitType.Once);
        if (singleLimit >= 0 && amount > singleLimit)
        {
            AddictionWarningWindow.Open(WarningType.limitPayOnce);
            return false;
        }

        int dailyLimit = CurrentLimitPayAmount(PayLimitType.Day);
        if (dailyLimit >= 0 && (AntiSaveDB.PayAmount_Day + amount) > dailyLimit)
        {
            AddictionWarningWindow.Open(WarningType.limitPayDay);
            return false;
        }

        int weekLimit = CurrentLimitPayAmount(PayLimitType.Week);
        if (weekLimit >= 0 && (AntiSaveDB.PayAmount_Week + amount) > weekLimit)
        {
            AddictionWarningWindow.Open(WarningType.limitPayWeek);
            return false;
        }

        int monthLimit = CurrentLimitPayAmount(PayLimitType.Month);
        if (monthLimit >= 0 && (AntiSaveDB.PayAmount_Month + amount) > monthLimit)
        {
            AddictionWarningWindow.Open(WarningType.limitPayMonth);
            return false;
        }

        int yearLimit = CurrentLimitPayAmount(PayLimitType.Year);
        if (yearLimit >= 0 && (AntiSaveDB.PayAmount_Year + amount) > yearLimit)
        {
            AddictionWarningWindow.Open(WarningType.limitPayYear);
            return false;
        }

        int permanentLimit = CurrentLimitPayAmount(PayLimitType.Permanent);
        if (permanentLimit >= 0 && (AntiSaveDB.PayAmount_Permanent + amount) > permanentLimit)
        {
            AddictionWarningWindow.Open(WarningType.limitPayPermanent);
            return false;
        }

        return true;
    }

    public void RecordPayAmount(int amount)
    {
        // Adults are not recorded, and AddPayAmount adds the amount to all five period totals at
        // once.
        if (IsAdult) return;
        AddPayAmount(amount);
        AntiSaveDB.SaveNow();
        Debug.Log("当日充值金额：" + AntiSaveDB.PayAmount_Day);
        Debug.Log("当周充值金额：" + AntiSaveDB.PayAmount_Week);
        Debug.Log("当月充值金额：" + AntiSaveDB.PayAmount_Month);
        Debug.Log("当年充值金额：" + AntiSaveDB.PayAmount_Year);
        Debug.Log("永久充值金额：" + AntiSaveDB.PayAmount_Permanent);
    }
    
    public void AddPayAmount(int amount)
    {
        AntiSaveDB.PayAmount_Day += amount;
        AntiSaveDB.PayAmount_Week += amount;
        AntiSaveDB.PayAmount_Month += amount;
        AntiSaveDB.PayAmount_Year += amount;
        AntiSaveDB.PayAmount_Permanent += amount;
    }

    /// <summary>
    /// 获取剩余的累计充值金额
    /// </summary>
    public int RemainPayAmount(PayLimitType limitType)
    {
        int limit = CurrentLimitPayAmount(limitType);
        // Returns -1 when there is no limit and never goes below 0; for example, a month limit of
        // 400 with 450 paid gives 0.
        return limit >= 0 ? Mathf.Max(0, limit - PayAmount(limitType)) : -1;
    }

    public int PayAmount(PayLimitType limitType)
    {
        switch (limitType)
        {
            case PayLimitType.Day: return AntiSaveDB.PayAmount_Day;
            case PayLimitType.Week: return AntiSaveDB.PayAmount_Week;
            case PayLimitType.Month: return AntiSaveDB.PayAmount_Month;
            case PayLimitType.Year: return AntiSaveDB.PayAmount_Year;
            case PayLimitType.Permanent: return AntiSaveDB.PayAmount_Permanent;
            // Once has no running total and returns -1, like any type not listed here.
            default: return -1;
        }
    }

    public int CurrentLimitPayAmount(PayLimitType limitType)
    {
        // -1 means no limit. An unregistered player's age is -1, which matches only a bracket
        // whose range includes it.
        if (IsAdult) return -1;
        return GetLimitPayAmount(CurrentAge, limitType);
    }

    /// <summary>
    /// 获取指定年龄段的充值限制
    /// </summary>
    public int GetLimitPayAmount(int age, PayLimitType type)
    {
        AntiPayRange payRange = GetLimitPaySetting(age);
        if (payRange != null)
        {
            var payData = payRange.payDatas.GetData(AntiSetting.GetPayLimitType(type));
            // A missing entry for this type means no limit.
            return payData != null ? payData.limitValue : -1;
        }

        return -1;
    }

    public AntiPayRange GetLimitPaySetting() => GetLimitPaySetting(CurrentAge);

    /// <summary>
    /// 获取换真是年龄对应的设置数据
    /// </summary>
    public AntiPayRange GetLimitPaySetting(int age)
    {
        // Brackets are half-open, [minAge, maxAge): age 16 matches 16-18 but not 8-16. The local
        // settings apply until the server's have been loaded.
        foreach (var data in AntiSetting.Instance.GeneralSetting.paySetting
            .limitSettings)
        {
            if (age >= data.minAge && age < data.maxAge)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// 检查充值时间，重置时间如果到达想要边界
    /// </summary>
    void CheckPayDate()
    {
        if (IsAdult) return;

        DateTime now = DateTime.Now;
        int nowYear = now.Year;
        int nowMonth = now.Month;
        int nowDay = now.Day;
        // Monday is 1 and Sunday 7, so a week runs Monday to Sunday and 0 stays for a weekday never
        // saved.
        int nowWeek = now.DayOfWeek == DayOfWeek.Sunday ? 7 : now.DayOfWeek.GetHashCode();
        bool isNewDay = false;
        
        // The resets cascade: a new year also resets the month and day, and a new month also
        // resets the day.
        void ResetPayYear()
        {
            AntiSaveDB.PayYear = nowYear;
            AntiSaveDB.PayAmount_Year = 0;
            ResetPayMonth();
        }

        void ResetPayMonth()
        {
            AntiSaveDB.PayMonth = nowMonth;
            AntiSaveDB.PayAmount_Month = 0;
            ResetPayDay();
        }

        void ResetPayDay()
        {
            AntiSaveDB.PayDay = nowDay;
            AntiSaveDB.PayAmount_Day = 0;
            isNewDay = true;
        }

        void ResetPayWeek()
        {
            AntiSaveDB.PayAmount_Week = 0;
        }

        bool isResetPayWeek = false;
        // Taken before the resets below move the saved pay date to today.
        int passedDays = AntiSaveDB.PayYear == 0 ? 0 : (now - new DateTime(AntiSaveDB.PayYear, AntiSaveDB.PayMonth, AntiSaveDB.PayDay)).Days;
        if (AntiSaveDB.PayYear != nowYear)
        {
            ResetPayYear();
        }
        else if (AntiSaveDB.PayMonth != nowMonth)
        {
            ResetPayMonth();
        }
        else if (AntiSaveDB.PayDay != nowDay)
        {
            ResetPayDay();
        }

        //当前系统时间的周日期 != 保存的周日期
        if (AntiSaveDB.PayWeek != nowWeek)
        {
            // A weekday lower than the saved one, for example saved Friday (5) and now Tuesday
            // (2), means a Monday was crossed. A same-or-later weekday resets only after more than
            // 7 days: saved Monday and now Wednesday is 2 days and kept, or 9 days and reset.
            if (AntiSaveDB.PayWeek == 0 || nowWeek < AntiSaveDB.PayWeek)
            {
                isResetPayWeek = true;
            }
            else
            {
                isResetPayWeek = passedDays > 7;
            }
        }
        else
        {
            // The same weekday on a new date means whole weeks have passed, so the week total is
            // reset.
            isResetPayWeek = isNewDay;
        }

        if (isResetPayWeek) ResetPayWeek();
        AntiSaveDB.PayWeek = nowWeek;

        AntiSaveDB.SaveNow();
    }
    
    
    internal void Internal_RegisterSuccess(string id)
    {
        // The birthday comes from the ID number and the guest flag is cleared, so age now follows
        // the birthday.
        string birthDay = AntiUtil.GetBrithdayFromIdCard(id);
        AntiSaveDB.IsGuest = false;
        AntiSaveDB.BirthDay = birthDay;
        AntiSaveDB.SaveNow();

        Debug.Log($"实名认证成功,生日：{birthDay} 是否成年：{IsAdult}");
        if (!IsAdult)
        {
            AddictionWarningWindow.Open(WarningType.underAgeWarning);
        }

        AntiMessageBoard.ShowMessage(AntiSetting.Instance.registerSuccessText, AntiMessageBoard.MessageBoardType.Normal);
        // Lets the time UI decide again whether to show now that registration has changed.
        TimeUIStateChange();
    }

    public bool IsCanShowTimeUI
    {
        get
        {
            if (!IsRegistered) return false;
            if (IsAdult) return false;

            if (timeLimitData == null) return false;
            if (!timeLimitData.isLimitAccumulative) return false;
            return true;
        }
    }


    /// <summary>
    /// Needs InitSystem to have created the canvas first.
    /// </summary>
    public Transform AntiUILayer => _antiCanvas.topLayer;
    public bool IsLandscape => Screen.width > Screen.height;

    /// <summary>
    /// 是否是宵禁时间
    /// </summary>
    public bool IsInLimitTime  
    {
        get
        {
            int getTimeValue_DateTime(DateTime time)
            {
                return time.Hour * 3600 + time.Minute * 60 + time.Second;
            }

            int getTimeValue_HMS(AntiDate_HMS time)
            {
                return time.hour * 3600 + time.minute * 60 + time.second;
            }
            if (IsGuest || timeLimitData == null) return false;
            // Times are seconds since midnight, and the result is true before
            // timeLimitData.startTime or after timeLimitData.endTime. For example, with 08:00:00
            // (28800) and 22:00:00 (79200), 07:59 and 22:00:01 are inside and noon is outside.
            int nowTime = getTimeValue_DateTime(System.DateTime.Now);
            int endTime = getTimeValue_HMS(timeLimitData.startTime);
            int startTime = getTimeValue_HMS(timeLimitData.endTime);
            return nowTime < endTime || nowTime > startTime;
        }
    }

    public bool IsTimeLimit
    {
        get
        {
            if (IsGuest) return true;
            // Unregistered players also count as limited, because IsAdult is false without a
            // birthday.
            if (!IsAdult) return true;
            return false;
        }
    }

    /// <summary>
    /// 防沉迷限制的游玩时间
    /// </summary>
    public int AllowPlaySeconds
    {
        get
        {
            // 0 also comes back when there is no accumulative limit, and CheckTimeEnd does not act
            // in that case.
            if (IsAdult) return 0;
            if (timeLimitData != null && timeLimitData.isLimitAccumulative)
            {
                return timeLimitData.limitAccumulativeValue;
            }

            return 0;
        }
    }

    /// <summary>
    /// 可玩耍游戏的分钟数
    /// </summary>
    public int AllowPlayMinutes => Mathf.CeilToInt(AllowPlaySeconds / 60f);

    /// <summary>
    /// 已经玩耍游戏的分钟数
    /// </summary>
    public int PlayedMinutes => Mathf.FloorToInt(PlayedSeconds / 60f);

    /// <summary>
    /// 已经玩耍游戏的秒数
    /// </summary>
    public int PlayedSeconds
    {
        // Guests and registered players keep separate counters.
        get => IsGuest ? AntiSaveDB.GuestPlaySeconds : AntiSaveDB.PlaySeconds;
        set
        {
            if (IsGuest)
                AntiSaveDB.GuestPlaySeconds = value;
            else
                AntiSaveDB.PlaySeconds = value;
        }
    }

    /// <summary>
    /// 剩余可游玩时长的分钟数
    /// </summary>
    public int RemainMinutes => Mathf.CeilToInt(RemainSeconds / 60f);


    /// <summary>
    /// 剩余可游玩时长的秒数
    /// </summary>
    public int RemainSeconds => System.Math.Max(0, AllowPlaySeconds - PlayedSeconds);

    public bool IsHoliday => _isHoliday;

    /// <summary>
    /// 是否是成人
    /// </summary>
    public bool IsAdult
    {
        get
        {
            if (!IsRegistered) return false;
            string birthDay = AntiSaveDB.BirthDay;
            try
            {
                return AntiUtil.IsBeyondAge(DateTime.Parse(birthDay), 18);
            }
            catch
            {
                // ignored
            }

            return false;
        }
    }

    public int CurrentAge
    {
        get
        {
            if (!IsRegistered) return -1;
            try
            {
                return AntiUtil.GetAge(DateTime.Parse(AntiSaveDB.BirthDay));
            }
            catch
            {
                // ignored
            }

            return -1;
        }
    }
    
    public static bool IsBusy
    {
        get
        {
            // Instance creates the object when it is missing, so reading IsBusy before init
            // creates the system GameObject.
            if (Instance == null) return false;
            if (!Instance.HasInit) return false;
            // Busy while any anti-addiction window is open.
            if (!string.IsNullOrEmpty(AntiGUIControl.CurrentWindowName)) return true;
            return false;
        }
    }

    /// <summary>
    /// 是否是游客状态
    /// </summary>
    public bool IsGuest => AntiSaveDB.IsGuest;

    /// <summary>
    /// 是否已认证
    /// </summary>
    public bool IsRegistered
    {
        get
        {
            // Guests have no birthday but still count as registered.
            if (IsGuest) return true;
            string birthDay = AntiSaveDB.BirthDay;
            return !string.IsNullOrEmpty(birthDay);
        }
    }

    public string UserId => _antiData.userId;

    /// <summary>
    /// 恢复防沉迷限制状态
    /// </summary>
    public void RestoreLimitTimePeriod()
    {
        if (!IsRegistered) return;
        if (this.timeLimitData == null) return;
        // Only registered players with selected data get curfew turned back on.
        this.timeLimitData.isLimitTimePeriod = true;
    }

    /// <summary>
    /// 关闭服务器强制执行的防沉迷游玩规则
    /// </summary>
    public void StopLimitTimePeriod()
    {
        // timeLimitData refers to an object inside AntiSetting's time-limit settings, so this flag
        // stays off on that shared object until RestoreLimitTimePeriod turns it back on.
        if (this.timeLimitData != null)
        {
            timeLimitData.isLimitTimePeriod = false;
        }
    }
}
