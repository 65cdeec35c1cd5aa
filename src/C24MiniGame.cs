/*
 * Unlocks when the clock control reports the configured time, which arrives through TryUnlock, and
 * restores the clock's default time on replay.
 */
using UnityEngine;
public class C24MiniGame : BaseMiniGame
{
    public int correctHour;

    public int correctMinute;

    public C24ClockDragControl clockControl;

    protected override void OnShowingHandle()
    {
        base.OnShowingHandle();
        Replay();
    }

    protected override void OnReplayHandle()
    {
        base.OnReplayHandle();
        clockControl.Recover();
    }
    protected override void OnUnlockHandle()
    {
        base.OnUnlockHandle();
        clockControl.enabled = false;

    }
    public void TryUnlock((int cHour, int cMinites) clock)
    {

        int cHour = clock.cHour;
        int cMinites = clock.cMinites;
        // The hour is brought into 0 to 12, so -3 becomes 9 and 15 becomes 3, while 0 and 12 stay
        // distinct.
        while (cHour < 0)
        {
            cHour += 12;
        }
        while (cHour > 12)
        {
            cHour -= 12;
        }
        if (cHour == correctHour && cMinites == correctMinute)
            UnLock();
    }

}
