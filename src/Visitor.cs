using PrineBex;

/// <summary>
/// 全局访问入口：框架在启动时设置各个服务，其余服务在第一次访问时创建
/// </summary>
public static class Visitor
{
    public static bool IsReady { get; set; }

    /// <summary>
    /// The settable services stay null until the framework assigns them, so reading one earlier
    /// gives null.
    /// </summary>
    public static LogicManager Logic { get; set; }

    public static ViewManager View { get; set; }

    public static WindowManager Window { get; set; }

    public static BaseLoaderEngine Loader { get; set; }

    public static GameCenter GameCenter { get; set; }

    public static BaseBackManager Back { get; set; }

    public static AdaptionModule Adaption { get; set; }

    public static CameraFade CameraFade { get; set; }

    public static BaseLevelManager Level { get; set; }

    /// <summary>
    /// 本游戏的关卡管理（即 Level）
    /// </summary>
    public static MonsterLevelManager MonsterLevel => Level as MonsterLevelManager;

    private static GameStateController _gameState;

    /// <summary>
    /// 游戏状态（移动、背包、动作等事件）
    /// </summary>
    public static GameStateController GameState => _gameState ?? (_gameState = new GameStateController());

    private static EgoSetting _settings;

    /// <summary>
    /// 工程配置，第一次访问时从 Resources/EgoSetting 加载
    /// </summary>
    public static EgoSetting Settings => _settings ?? (_settings = UnityEngine.Resources.Load<EgoSetting>("EgoSetting"));

    public static AudioSystem Audio { get; set; }

    /// <summary>
    /// Forwards to the type's own Instance on every read; nothing is cached in Visitor.
    /// </summary>
    public static DriverManager Driver => DriverManager.Instance;

    private static GameData _gameData;

    /// <summary>
    /// 游戏数据，第一次访问时从 Resources/GameData 加载
    /// </summary>
    public static GameData GameData => _gameData ?? (_gameData = UnityEngine.Resources.Load<GameData>("GameData"));

    private static EventDispatcher _gameEvent;

    /// <summary>
    /// 游戏内事件（解锁、道具变化等）
    /// </summary>
    public static EventDispatcher GameEvent => _gameEvent ?? (_gameEvent = new EventDispatcher());

    private static FocusManager _focus;

    public static FocusManager Focus => _focus ?? (_focus = new FocusManager());

    public static EgoNavigationControl Navigation => EgoNavigationControl.Instance;

    public static LocalizationManager Localization => LocalizationManager.Instance;

    public static FontModule FontModule => FontModule.Instance;

    public static RichTagManager RichTag => RichTagManager.Instance;

    private static SaveDataManager _saveData;

    /// <summary>
    /// 存档（Default、Global、Local）
    /// </summary>
    public static SaveDataManager SaveData => _saveData ?? (_saveData = new SaveDataManager());

    private static SaveSlotManager _saveSlot;

    public static SaveSlotManager SaveSlot => _saveSlot ?? (_saveSlot = new SaveSlotManager());

    private static UserData _userData;

    /// <summary>
    /// 玩家设置（音量、语言、小提示），存在 SaveData.Global 中
    /// </summary>
    public static UserData UserData => _userData ?? (_userData = new UserData());

    public static GameSaveData GameSaveData => GameSaveData.Instance;

    public static SocialManager Social => SocialManager.Instance;

    /// <summary>
    /// 平台登录流程（加载存档、初始化成就平台）
    /// </summary>
    public static BaseLoginFlow LoginFlow { get; set; }
}
