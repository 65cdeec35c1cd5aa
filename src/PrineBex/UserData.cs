/*
 * Exposes user preferences kept in the global save data: sound and music volume (default 0.6),
 * language (default Chinese) and a mini-game tips switch (default off). The volume setters
 * dispatch a change event after saving, and the language setter also switches the active
 * localization. The tips setter only saves.
 */
using UnityEngine;

namespace PrineBex
{
    public class UserData : EventDispatcher
    {
        #region 音量

        public float SoundVolume
        {
            get => Visitor.SaveData.Global.GetFloat("SoundVolume", 0.6f);
            set
            {
                Visitor.SaveData.Global.SetFloat("SoundVolume", value);
                DispatchEvent(EventIds.SOUND_VOLUME_CHANGED);
            }
        }

        public float MusicVolume
        {
            get => Visitor.SaveData.Global.GetFloat("MusicVolume", 0.6f);
            set
            {
                Visitor.SaveData.Global.SetFloat("MusicVolume", value);
                DispatchEvent(EventIds.MUSIC_VOLUME_CHANGED);
            }
        }

        #endregion
        
        #region 语言
        
        public LanguageId LanguageId
        {
            get => (LanguageId) Visitor.SaveData.Global.GetEnum("Current_Language", LanguageId.Chinese);
            set
            {
                Visitor.SaveData.Global.SetEnum("Current_Language", value);
                Visitor.Localization.ChangeLanguage(value);
            }
        }

        #endregion

        #region 小游戏功能
        //游戏小提示开关
        public bool IsOpenMiniGameTips
        {
            get => Visitor.SaveData.Global.GetBool("Current_UseTips", false);
            set => Visitor.SaveData.Global.SetBool("Current_UseTips", value);
        }
        #endregion
    }
}
