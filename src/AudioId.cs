/// <summary>
/// String keys for sounds, with each constant's value matching its own name character for
/// character. The text passed around is therefore the identifier itself, e.g. Bgm_Menu is
/// "Bgm_Menu". Prefixes group the keys: Bgm_, Audio_, Footsteps_, GameView_, GameSystem_, Game_,
/// Setting_, KlotskiGame_, and C followed by a number. Each key is a separate const, so the order
/// of the lines has no effect on any value.
/// </summary>
public static class AudioId
{
    /// <summary>
    /// Bgm_End sits apart from the other Bgm_ keys further down, but only the text value matters,
    /// not where the line is placed.
    /// </summary>
    public const string Bgm_End = "Bgm_End";
    public const string Audio_DoorOpen = "Audio_DoorOpen";
    public const string Audio_CollectProp = "Audio_CollectProp";
    public const string Audio_BoxOpen = "Audio_BoxOpen";
    public const string Audio_WormShake = "Audio_WormShake";
    public const string Audio_WormFlyOut = "Audio_WormFlyOut";
    public const string Audio_FireLoop = "Audio_FireLoop";
    public const string Bgm_Menu = "Bgm_Menu";
    public const string Bgm_bg1 = "Bgm_bg1";
    public const string Bgm_bg2 = "Bgm_bg2";
    public const string Bgm_bg3 = "Bgm_bg3";
    public const string Audio_C17_Tape = "Audio_C17_Tape";
    /// <summary>
    /// The five Footsteps_ suffixes match five of the material names in AudioMaterialId: Carpet,
    /// Dirt, Concrete, Stairs and Wood. Water, Rock and Bullet have no Footsteps_ key here.
    /// </summary>
    public const string Footsteps_Carpet = "Footsteps_Carpet";
    public const string Footsteps_Dirt = "Footsteps_Dirt";
    public const string Footsteps_Concrete = "Footsteps_Concrete";
    public const string Footsteps_Stairs = "Footsteps_Stairs";
    public const string Footsteps_Wood = "Footsteps_Wood";
    public const string GameView_OpenMap = "GameView_OpenMap";
    public const string GameView_OpenDiary = "GameView_OpenDiary";
    public const string GameView_CloseDiary = "GameView_CloseDiary";
    public const string GameView_DiaryPageTurnLeft = "GameView_DiaryPageTurnLeft";
    public const string GameView_DiaryPageTurnRight = "GameView_DiaryPageTurnRight";
    public const string GameView_OpenBag = "GameView_OpenBag";
    public const string GameView_CloseBag = "GameView_CloseBag";
    public const string GameView_MothEnter = "GameView_MothEnter";
    public const string GameView_MothExit = "GameView_MothExit";
    public const string GameSystem_AchievementUnlocked = "GameSystem_AchievementUnlocked";
    public const string GameView_CloseScroll = "GameView_CloseScroll";
    public const string C24_ClockRunning = "C24_ClockRunning";
    public const string C12_TurnMove = "C12_TurnMove";
    public const string C14_JoystickUpDown = "C14_JoystickUpDown";
    public const string C14_JoystickLeftRight = "C14_JoystickLeftRight";
    public const string C14_ReplayBtnClick = "C14_ReplayBtnClick";
    public const string C14_RevertBtnClick = "C14_RevertBtnClick";
    public const string C14_MiniGameWin = "C14_MiniGameWin";
    /// <summary>
    /// This key carries the plain Game_ prefix with no scene number, unlike the C14_ keys listed
    /// just before it.
    /// </summary>
    public const string Game_MiniGameBtnClick = "Game_MiniGameBtnClick";
    public const string C20_LeafGrowth = "C20_LeafGrowth";
    /// <summary>
    /// C2, C4, C8, C22 and C9 each get their own MiniGameEffect key instead of sharing one.
    /// </summary>
    public const string C2_MiniGameEffect = "C2_MiniGameEffect";
    public const string C4_MiniGameEffect = "C4_MiniGameEffect";
    public const string C8_MiniGameEffect = "C8_MiniGameEffect";
    public const string C22_MiniGameEffect = "C22_MiniGameEffect";
    public const string C9_MiniGameEffect = "C9_MiniGameEffect";
    public const string Game_PickProp = "Game_PickProp";
    public const string Game_PickPill = "Game_PickPill";
    public const string C27_TicketUse = "C27_TicketUse";
    public const string C23_CalculateFailure = "C23_CalculateFailure";
    public const string C23_CalculateSuccess = "C23_CalculateSuccess";
    public const string GameView_OpenPant = "GameView_OpenPant";
    public const string Setting_ChangeLanguage = "Setting_ChangeLanguage";
    public const string MiniGameTips = "MiniGameTips";
    /// <summary>
    /// The suffix keeps its lowercase spelling "breathe" in both the name and the value.
    /// </summary>
    public const string GameEffect_breathe = "GameEffect_breathe";
    public const string MothEffect = "MothEffect";
    /// <summary>
    /// Here the scene tag comes before the underscore, as in C19MiniGame_, unlike the C14_ style
    /// keys.
    /// </summary>
    public const string C19MiniGame_Connect = "C19MiniGame_Connect";
    public const string C19MiniGame_Disconnect = "C19MiniGame_Disconnect";
    public const string KlotskiGame_DragStart = "KlotskiGame_DragStart";
    public const string KlotskiGame_DragEnd = "KlotskiGame_DragEnd";
    public const string KlotskiGame_PillExit = "KlotskiGame_PillExit";
    public const string C9_PictureClick = "C9_PictureClick";
    public const string C9_PictureFall = "C9_PictureFall";
}
