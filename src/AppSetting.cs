using PrineBex;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 工程配置信息
/// </summary>
[CreateAssetMenu(fileName = "New Ego Setting", menuName = "Ego/Ego Setting")]
public class EgoSetting : ScriptableObject
{
    [Header("属性")]
    [Tooltip("美术提供的素材标准宽")]
    public float designWidth = 1920;
    [Tooltip("美术提供的素材标准高")]
    public float designHeight = 1080;
    [Tooltip("是否横屏")]
    public bool isLandscape = true;


    [Header("自定义版本信息")]
    [Tooltip("游戏界面可以访问该变量显示，如V20200721")]
    public string versionInfo = "";
    [Tooltip("无需设置，打包前会自动更新")]
    [SerializeField]
    [ReadOnly]
    private string buildTime = "";
    public GameSetting gameSetting;
    public SteamSetting steamSetting;
    public SVNSetting svnSetting;

    public CopyrightSetting copyrightSetting;

    public void SetVersionInfo()
    {
        // The format gives "V" followed by eight digits of the local year, month and day, which
        // the Tooltip example above follows.
        versionInfo = $"V{DateTime.Now:yyyyMMdd}";
        SetThisDirty();
    }


    public DateTime BuildDateTime
    {
        get
        {
            // An empty buildTime gives the current time. A value that DateTime.Parse rejects is
            // logged and also gives the current time, so callers never see an exception from this
            // getter.
            DateTime dateTime = new DateTime();
            if (string.IsNullOrEmpty(buildTime))
            {
                dateTime = DateTime.Now;
            }
            else {
                try
                {
                    dateTime = DateTime.Parse(buildTime);
                }
                catch (Exception err)
                {
                    Debug.LogError("发布时间解析错误:" + err.Message);
                    dateTime = DateTime.Now;
                }
            }
            return dateTime;    
        }
    }


    /// <summary>
    /// 初始化设置
    /// </summary>
    public void Initialize()
    {
        copyrightSetting.Init();
    }

    public void SetThisDirty()
    {
    }
}

[Serializable]
public class SVNSetting
{
    public bool banshuVersion;
    [Tooltip("不填则使用项目根目录")]
    public string updateRootPath;
    public List<string> commitAdditionalPaths;
    public List<string> commitAdditionalFiles;
    string _artPath;


    /// <summary>
    /// True when ArtPath is null or empty; HasArtPathConfiged is just its negation.
    /// </summary>
    public bool HasArtPathNoConfiged
    {
        get { return string.IsNullOrEmpty(ArtPath); }
    }

    public bool HasArtPathConfiged
    {
        get { return !HasArtPathNoConfiged; }
    }
    public string ArtPath
    {
        get
        {
            return _artPath;
        }
        set
        {
        }
    }
    /// <summary>
    /// Draws the art path as a greyed-out label by turning GUI.enabled off and then back to its
    /// earlier value, so later controls are not left disabled.
    /// </summary>
    void TitleInfo()
    {
        if (HasArtPathConfiged)
        {
            bool enable = GUI.enabled;
            GUI.enabled = false;
            GUILayout.Label($"   SVN Art Path：{ArtPath}");
            GUI.enabled = enable;
        }
    }
    /// <summary>
    /// Each list holds leftFolder/rightFolder pairs, and the three lists are kept separate from one
    /// another.
    /// </summary>
    public List<SyncItem> copyCfgItems = new List<SyncItem>();//复制
    public List<SyncItem> syncCfgItems = new List<SyncItem>();//同步
    public List<SyncItem> banshuCfgItems = new List<SyncItem>();//伴书文件夹拷贝

#region    类
    [Serializable]
    public class SyncItem
    {
        public string leftFolder;
        public string rightFolder;
        public SyncItem(string leftFolder, string rightFolder)
        {
            this.leftFolder = leftFolder;
            this.rightFolder = rightFolder;
        }

        /// <summary>
        /// Every item gives the same value here, read from the global settings' svnSetting, not
        /// from this item's folders.
        /// </summary>
        public string ArtPath
        {
            get { return Visitor.Settings.svnSetting.ArtPath; }
        }
    }
#endregion
}
