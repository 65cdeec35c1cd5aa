/*
 * Subscribes to a Spine component's animation events. For each event that carries an audio path,
 * it loads the clip under the Audios resource folder and plays it at the event's volume. The
 * static CheckAudioListener adds this component at runtime to skeletons whose data defines any
 * event with an audio path.
 */
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Spine事件播放音乐监控
/// </summary>
public class SpineAudioListener : BaseObject
{
    public Component spineTarget;
    public bool showLog;

    private SpineEntity _spineEntity;

    /// <summary>
    /// Defaults the target to this component's own transform, creates the entity once and calls
    /// Initialize(false) on every access.
    /// </summary>
    public SpineEntity SpineController
    {
        get
        {
            if (spineTarget == null)
            {
                spineTarget = transform;
            }

            if (_spineEntity == null)
            {
                _spineEntity = new SpineEntity(spineTarget);
            }

            _spineEntity.Initialize(false);

            return _spineEntity;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        AddEvent();
    }

    private void AddEvent()
    {
        if (SpineController != null)
        {
            SpineController.Controller.AddAnimationEventListener(HandleEvent);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Subscription here depends on isStarted, so an enable that comes before that flag is set
        // relies on the listener that OnAwake added.
        if (isStarted)
        {
            AddEvent();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (SpineController != null)
        {
            SpineController.Controller.RemoveAnimationEventListener(HandleEvent);
        }
    }

    public void HandleEvent(SpineEventData e)
    {
        if (!string.IsNullOrEmpty(e.audioPath))
        {
            // Strips the part after the last dot and adds the folder prefix, so "Sfx/hit.wav"
            // becomes "Audios/Sfx/hit". A path without a dot is used whole.
            string path = e.audioPath;

            int index = path.LastIndexOf('.'); //返回最后一个匹配的char类型的元素
            var target = index >= 0 ? path.Substring(0, index) : path; //截取指定长度字符

            string resPath = "Audios/" + target;

            // Clips that cannot be found are skipped without playing anything.
            AudioClip clip = Visitor.Audio.RawGetter.GetClipByResPath(resPath);
            if (clip != null)
            {
                Visitor.Audio.Sound.Play(clip, e.audioVolume, false);
            }
        }
    }

    /// <summary>
    /// Does nothing outside play mode or when the skeleton, its instance or its data is missing. It
    /// scans the event definitions for any audio path and adds the listener only if the GameObject
    /// has none yet.
    /// </summary>
    public static void CheckAudioListener(SkeletonAnimation skAnim)
    {
        if (!Application.isPlaying)
        {
            return;
        }

        if (skAnim == null) { return; }
        var skeleton = skAnim.Skeleton;
        if (skeleton == null) { return; }
        var sk = skeleton.Data;
        if (sk == null) { return; }

        //是否含有音效事件
        bool hasAudioEvent = false;
        foreach (var d in sk.Events)
        {
            if (!string.IsNullOrEmpty(d.AudioPath))
            {
                hasAudioEvent = true;
                break;
            }
        }

        if (hasAudioEvent && skAnim.gameObject.GetComponent<SpineAudioListener>() == null)
        {
            skAnim.gameObject.AddComponent<SpineAudioListener>();
        }
    }
}
