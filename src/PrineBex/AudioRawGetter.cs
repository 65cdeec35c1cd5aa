/*
 * Builds lookup tables from the shared AudioSystemSetting asset and answers queries against them.
 * Init must run first: it creates two dictionaries and fills them, one keyed by audio id and one
 * keyed by an id that AudioExtra.CombineId makes from a material list. Clip requests go from id to
 * AudioParam, then optionally pick a random variant, and finally load from Resources under the
 * "Audios/" prefix. Material queries combine the given list the same way the index did, so both
 * sides must produce matching ids.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


namespace PrineBex
{
    //资源获取工具集
    public class AudioRawGetter
    {
        /// <summary>
        /// Keyed by AudioParam.audioId; null until Init runs, so every lookup before Init throws a
        /// NullReferenceException.
        /// </summary>
        private Dictionary<string, AudioParam> audioParamsDic;

        private Dictionary<string, AudioMaterialParam> audioMaterialParams;

        /// <summary>
        /// Recreates both tables on each call, so calling it again rebuilds the index from the
        /// current settings lists.
        /// </summary>
        public void Init()
        {
            audioParamsDic = new Dictionary<string, AudioParam>();
            audioMaterialParams = new Dictionary<string, AudioMaterialParam>();
            CreateIndex();
        }

        private void CreateIndex()
        {
            // When an id is duplicated, the first entry is kept and later ones are logged and
            // skipped; the return leaves only this lambda call, not the loop.
            AudioSetting.audioParams.ForEach(param =>
            {
                if (audioParamsDic.ContainsKey(param.audioId))
                {
                    Debug.LogError("Audio键值重复：" + param.audioId);
                    return;
                }

                audioParamsDic.Add(param.audioId, param);
            });
            audioMaterialParams.Clear();
            foreach (var param in AudioSetting.audioMaterials)
            {
                // The key depends on the combined material list, so two entries whose lists
                // combine to the same id collide even if written differently.
                string id = AudioExtra.CombineId(param.materials);
                if (audioMaterialParams.ContainsKey(id))
                {
                    Debug.LogError("AudioMaterial键值重复：" + id);
                    continue;
                }

                audioMaterialParams.Add(id, param);
            }
        }

        public AudioParam GetAudioParam(string audioId)
        {
            // An unknown id gives null instead of throwing; a null id still throws from
            // ContainsKey.
            if (audioParamsDic.ContainsKey(audioId))
            {
                return audioParamsDic[audioId];
            }

            return null;
        }

        public AudioClip GetClipByAudioId(string audioId)
        {
            var audioParam = GetAudioParam(audioId);
            if (audioParam == null)
            {
                return null;
            }

            string audioPath = audioParam.audioPath;
            // The main path joins the random variants as one equal candidate. For example, with
            // two variants the list holds three paths, and Random.Range(0, 3) returns 0, 1 or 2,
            // so each is picked one time in three.
            if (audioParam.randomAudios.Count > 0)
            {
                tempRandomList.Clear();
                tempRandomList.Add(audioPath);
                tempRandomList.AddRange(audioParam.randomAudios);
                int index = Random.Range(0, tempRandomList.Count);
                audioPath = tempRandomList[index];
            }

            // Paths in settings are relative to the Audios folder under Resources, so "hit" is
            // loaded as "Audios/hit".
            return GetClipByResPath(AudioSystem.SoundResPath + audioPath);
        }

        /// <summary>
        /// Reused between calls to avoid allocating a list per clip request; it is cleared before
        /// each use.
        /// </summary>
        private List<string> tempRandomList = new List<string>();

        public AudioClip GetClipByResPath(string resPath)
        {
            // Null or empty paths return null without touching Resources.
            if (string.IsNullOrEmpty(resPath))
            {
                return null;
            }

            return Resources.Load<AudioClip>(resPath);
        }

        public AudioMaterialParam GetAudioMaterial(IList<string> materials)
        {
            var id = AudioExtra.CombineId(materials);
            if (audioMaterialParams.ContainsKey(id))
            {
                return audioMaterialParams[id];
            }

            return null;
        }

        public string GetAudioIdByMaterials(IList<string> materials)
        {
            var param = GetAudioMaterial(materials);
            if (param != null)
            {
                return param.matchAudioId;
            }

            // Returns an empty string, not null, when no material entry matches.
            return "";
        }

        /// <summary>
        /// Lets callers pass materials inline; the array is forwarded as an IList so both overloads
        /// share one lookup.
        /// </summary>
        public string GetAudioIdByMaterials(params string[] materials)
        {
            return GetAudioIdByMaterials((IList<string>) materials);
        }

        /// <summary>
        /// Read through the singleton on each access rather than cached, so it reflects whichever
        /// asset Instance currently holds.
        /// </summary>
        public AudioSystemSetting AudioSetting
        {
            get { return AudioSystemSetting.Instance; }
        }
    }
}
