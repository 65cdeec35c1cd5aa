/*
 * Holds the ScriptableObject settings for the audio system, loaded by name from Resources as a
 * lazy singleton. It supplies the GC interval and the pool sizes, which AudioSystem reads once in
 * its constructor. It also supplies the audio and material lists that AudioRawGetter indexes. The
 * developmentMode flag also controls whether pooled audio templates appear in the hierarchy.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;


namespace PrineBex
{
    /// <summary>
    /// 音频设置
    /// </summary>
    [CreateAssetMenu(menuName = "Ego/Audio System Setting", fileName = "AudioSystemSetting")]
    public class AudioSystemSetting : ScriptableObject
    {
        /// <summary>
        /// Also read by AudioSourcePool: when false, the pool template is hidden in the hierarchy.
        /// </summary>
        [Tooltip("开发者模式可以修改列表")] public bool developmentMode = false;

        private static AudioSystemSetting instance;

        public static AudioSystemSetting Instance
        {
            get
            {
                // Retries the load on every access while the asset is missing, logging the error
                // each time and returning null.
                if (instance == null)
                {
                    // The asset must sit in a Resources folder with the file name
                    // "AudioSystemSetting" for this load to find it.
                    instance = Resources.Load<AudioSystemSetting>(nameof(AudioSystemSetting));
                }

                if (instance == null)
                {
                    Debug.LogError("项目未设置AudioSystemSetting");
                }

                return instance;
            }
        }

        private void OpenWindow()
        {
            EgoEditorBridge.Internal_OpenAudioSystemWindow();
        }

        public static string HelpText
        {
            get { return $"帮助：请将音频文件放在\"{AudioSystem.SoundFolderPath}\"目录下"; }
        }

        #region 数据

        /// <summary>
        /// Read once by AudioSystem's constructor, so changes made after it is built have no effect
        /// on the running system.
        /// </summary>
        [Header("Settings:")] public int gcFrameRate = 300;
        public int maxSoundPool = 16;
        public int maxMusicPool = 4;
        public List<AudioParam> audioParams = new List<AudioParam>();
        public List<AudioMaterialParam> audioMaterials = new List<AudioMaterialParam>();

        #endregion
    }
}
