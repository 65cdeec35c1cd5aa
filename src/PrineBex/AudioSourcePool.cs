/*
 * Pools SoundTrack wrappers around AudioSource objects that share one parent transform. The first
 * instance creates a hidden, inactive template object carrying an AudioSource, and every later
 * instance is built from that template. Spawning activates the source. Despawning stops it,
 * deactivates it and detaches its clip. When a clip is detached and no active track still uses
 * that clip, its audio data is unloaded.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace PrineBex
{
    public class AudioSourcePool : TemplatePool<SoundTrack>
    {
        /// <summary>
        /// Built lazily on the first CreateInstance and reused for all later instances.
        /// </summary>
        private GameObject _prefab;
        private Transform _parent;

        public AudioSourcePool(Transform parent)
        {
            _parent = parent;
        }

        private GameObject CreateDefaultPrefab()
        {
            GameObject prefab = new GameObject("_Audio_Prefab_");
            prefab.transform.SetParent(_parent);
            // In development mode the template stays visible in the hierarchy so it can be
            // inspected.
            if (!AudioSystemSetting.Instance.developmentMode)
            {
                prefab.hideFlags = HideFlags.HideInHierarchy;
            }

            AudioSource audioSource = prefab.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            // The template is inactive, so the copies made from it start inactive until
            // OnObjectSpawned turns them on.
            prefab.SetActive(false);
            return prefab;
        }

        protected override void OnObjectSpawned(SoundTrack com)
        {
            base.OnObjectSpawned(com);
            var source = com.AudioSource;
            source.playOnAwake = false;
            source.gameObject.SetActive(true);
        }

        protected override SoundTrack CreateInstance()
        {
            if (_prefab == null)
            {
                _prefab = CreateDefaultPrefab();
            }

            // Builds the track around the AudioSource that EgoTool.Instance returns for the
            // template and the pool parent.
            return new SoundTrack(EgoTool.Instance<AudioSource>(_prefab, _parent));
        }

        protected override void OnObjectDeSpawned(SoundTrack com)
        {
            base.OnObjectDeSpawned(com);
            var source = com.AudioSource;
            // Uses Unity's object truthiness, so a source whose GameObject was already destroyed
            // is skipped here.
            if (source)
            {
                source.Stop();
                source.gameObject.SetActive(false);
            }

            CleanAudioSource(com);
        }

        protected override void DestroyInstance(SoundTrack com)
        {
            // The clip is released before the GameObject is destroyed, while the source can still
            // be read.
            CleanAudioSource(com);
            GameObject.Destroy(com.AudioSource.gameObject);
        }

        private void CleanAudioSource(SoundTrack com)
        {
            AudioSource source = com.AudioSource;
            if (source.clip != null)
            {
                bool hasAudio = false;
                // Scans active tracks for the same clip. For example, if two tracks play one clip
                // and one is despawned, the other still holds it, so its data stays loaded.
                foreach (var track in ActiveObjects)
                {
                    if (track.AudioSource != null && source.clip == track.AudioSource.clip)
                    {
                        hasAudio = true;
                        break;
                    }
                }

                if (!hasAudio)
                {
                    source.clip.UnloadAudioData();
                }

                // The clip reference is always cleared, even when another track keeps its data
                // loaded.
                source.clip = null;
            }
        }
    }
}
