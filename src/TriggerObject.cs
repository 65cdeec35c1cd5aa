/*
 * Base on/off state machine for triggers. TurnOn and TurnOff check CanTurnOn or CanTurnOff, run
 * the Ready hook, update isTurnOn at once and cancel any pending delayed handler. They then run
 * TurnOnHandle or TurnOffHandle immediately, or after the configured delay through Unity's Invoke.
 * Subclasses override the Handle methods, and optionally the Can properties and delays. Because
 * the state flips before the handler runs, IsTurnOn already reflects a request whose delayed
 * handler is still pending.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerObject : BaseObject
{
    [Header("TriggerObject")] public float turnOnDelay;
    public float turnOffDelay;

    public bool multiTurnOn; //是否可以多次开启
    public bool multiTurnOff; //是否可以多次关闭
    protected bool isTurnOn; //是否开启状态
    protected bool hasTurnOn; //是否开启过

    #region TurnOn

    public void TurnOn()
    {
        if (!CanTurnOn)
        {
            return;
        }
        ReadyTurnOn();
        // Set before the handler runs, so a pending delay already reads as on; DeleteInvokes then
        // drops any queued TurnOffHandle, so the latest call wins.
        isTurnOn = true;
        DeleteInvokes();
        if (TurnOnDelay > 0)
        {
            // Invoke looks the method up by name, so this string must match TurnOnHandle; the same
            // holds for TurnOffHandle and for the names in DeleteInvokes.
            Invoke("TurnOnHandle", TurnOnDelay);
        }
        else
        {
            TurnOnHandle();
        }
    }
    #endregion

    #region TurnOff

    public void TurnOff()
    {
        if (!CanTurnOff)
        {
            return;
        }
        ReadyTurnOff();
        isTurnOn = false;
        DeleteInvokes();

        if (TurnOffDelay > 0)
        {
            Invoke("TurnOffHandle", TurnOffDelay);
        }
        else
        {
            TurnOffHandle();
        }
    }
    #endregion

    #region 功能函数

    protected void DeleteInvokes()
    {
        CancelInvoke("TurnOnHandle");
        CancelInvoke("TurnOffHandle");
    }

    #endregion

    #region 功能

    /// <summary>
    /// 反转开启和关闭状态
    /// </summary>
    public void Flip()
    {
        // Decides from isTurnOn, which already reflects a requested change whose handler is still
        // delayed.
        if (isTurnOn)
        {
            TurnOff();
        }
        else
        {
            TurnOn();
        }
    }
    #endregion

    #region 虚函数

    /// <summary>
    /// 开启前动作
    /// </summary>
    protected virtual void ReadyTurnOn()
    {

    }

    /// <summary>
    /// 关闭前动作
    /// </summary>
    protected virtual void ReadyTurnOff()
    {

    }
    /// <summary>
    /// 开启状态
    /// </summary>
    protected virtual void TurnOnHandle()
    {
        // hasTurnOn is set only when the handler actually runs, so it stays false while a delay is
        // pending; overrides must call base to keep it.
        hasTurnOn = true;
    }

  

    /// <summary>
    /// 关闭状态
    /// </summary>
    protected virtual void TurnOffHandle()
    {
    }
    #endregion

    #region 状态


    public bool IsTurnOn => isTurnOn;
    public bool HasTurnOn => hasTurnOn;

    protected virtual bool CanTurnOn
    {
        get
        {
            // multiTurnOn allows TurnOn while already on, rerunning the handler; without it, a
            // second TurnOn while on is ignored.
            if (multiTurnOn)
            {
                return true;
            }
            if (isTurnOn)
            {
                return false;
            }

            return true;
        }
    }
    protected virtual bool CanTurnOff
    {
        get
        {
            if (multiTurnOff)
            {
                return true;
            }

            if (!isTurnOn)
            {
                return false;
            }

            return true;
        }
    }

    protected virtual float TurnOnDelay => turnOnDelay;

    protected virtual float TurnOffDelay => turnOffDelay;

    #endregion
}
