using UnityEngine;
using UnityEngine.UI;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 已游玩时间文本，只有受时长限制的实名未成年人显示
    /// </summary>
    public class AntiTimeUI : AntiBaseObject
    {
        private static AntiTimeUI _instance;

        public Text timeText;

        public static AntiTimeUI Create(Transform parent)
        {
            // Unity's null check is also true after the object is destroyed, so a destroyed
            // instance is recreated here.
            if (_instance == null)
            {
                _instance = Instantiate(Resources.Load<GameObject>("AntiTimeUI"), parent).GetComponent<AntiTimeUI>();
            }

            _instance.Refresh();
            return _instance;
        }

        protected override void OnAwake()
        {
            // Static events outlive this object, so the handlers are removed again in OnDestroy.
            AntiAddictionSystem.OnPlayTimeChanged += Refresh;
            AntiAddictionSystem.OnTimeUIStateChanged += Refresh;
        }

        protected override void OnDestroy()
        {
            AntiAddictionSystem.OnPlayTimeChanged -= Refresh;
            AntiAddictionSystem.OnTimeUIStateChanged -= Refresh;
        }

        void Refresh()
        {
            bool show = AntiAddictionSystem.Instance.IsCanShowTimeUI;
            timeText.gameObject.SetActive(show);
            if (show)
            {
                var setting = AntiSetting.Instance.GeneralSetting;
                // PlayedSeconds is divided by limitTimeTextRate before formatting; a rate of 60
                // turns 1500 seconds into 25.
                timeText.text = string.Format(setting.playTimeText, AntiAddictionSystem.Instance.PlayedSeconds / setting.limitTimeTextRate);
            }
        }
    }
}
