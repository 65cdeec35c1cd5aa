/*
 * A hunter shows one Spine animation per neighbour slot and counts how many neighbouring preys are
 * on, so VerifyState can compare that count with the target set by Recover. TandemTrigger recounts
 * and replays the slot animations at most once between two Update calls, because _isDirty stays
 * set until Update clears it. On unlock, each slot whose prey is on plays the death animation.
 */
using UnityEngine;
using Spine.Unity;

public class C18Hunter : C18Item
{
    public SkeletonDataAsset skeletonData;
    [SpineName("skeletonData")] public string idleName;
    [SpineName("skeletonData")] public string enableName;
    [SpineName("skeletonData")] public string disableName;
    [SpineName("skeletonData")] public string dieAnimName;
    public SkeletonAnimation[] skAnims;

    private int _correctPreyCount;
    private int _currentPreyCount;
    private SKAnimCtl[] _skAnimCtlArray;
    private bool _isDirty;
    private bool _useEffectFlag;

    protected override void OnAwake()
    {
        // Controllers are indexed like arounds, so skAnims needs an entry for each of the four
        // neighbour slots.
        _skAnimCtlArray = new SKAnimCtl[skAnims.Length];
        for (int i = 0; i < skAnims.Length; i++)
        {
            _skAnimCtlArray[i] = new SKAnimCtl(skAnims[i]);
            _skAnimCtlArray[i].Reset(skeletonData);
        }
    }

    public override void Recover(int state)
    {
        _correctPreyCount = state;
        _currentPreyCount = 0;
        TandemTrigger(false);
    }

    public override void TandemTrigger(bool useEffect)
    {
        // Preys flip isOn before their animations start, so one recount per frame already sees
        // every prey that finished in that frame.
        if (_isDirty) return;
        _isDirty = true;
        _currentPreyCount = 0;

        for (int i = 0; i < arounds.Length; i++)
        {
            var isPrey = false;
            var prey = arounds[i] as C18Prey;
            if (prey != null && prey.isOn)
            {
                isPrey = true;
                _currentPreyCount++;
            }
            var skanimCtl = _skAnimCtlArray[i];
            if (!isPrey)
            {
                skanimCtl.PlayAnimation(disableName, false);
            }
            else if (skanimCtl.AnimationName != idleName)
            {
                skanimCtl.PlayAnimation(enableName, false, () =>
                {
                    skanimCtl.PlayAnimation(idleName, true);
                });

            }

            if (!useEffect)
            {
                skanimCtl.GotoAndStopPercent(1);
            }
            else
            {
                skanimCtl.TimeScale = 1;
            }
        }

    }

    void Update()
    {
        _isDirty = false;
    }

    public override void OnUnLock()
    {
        for (int i = 0; i < arounds.Length; i++)
        {
            var prey = arounds[i] as C18Prey;
            if (prey != null && prey.isOn)
            {
                var skanimCtl = _skAnimCtlArray[i];
                skanimCtl.PlayAnimation(dieAnimName, false);
                skanimCtl.TimeScale = 1;
            }
        }
    }

    public bool VerifyState()
    {
        // Example: Recover(2) with exactly two neighbouring preys on gives true.
        return _currentPreyCount == _correctPreyCount;
    }
}
