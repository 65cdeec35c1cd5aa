/*
 * Acts as a shared game-state hub: most of its methods turn a request into a named event and
 * dispatch it to whatever listeners subscribed, without doing the work itself. It also answers
 * state queries that other code checks before acting, such as whether the bag is open, whether
 * control is briefly blocked, or whether UI input and pausing are allowed. It holds three pieces
 * of state: a time until which control stays blocked, the PolyNav collider trigger flag, and a
 * counter of hint animations that are currently open.
 */
using DG.Tweening;
using PrineBex;
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UObject = UnityEngine.Object;

public class GameStateController : EventDispatcher
{
    private float heroStuckEndTime = 0;

    public const string Event_SetPolyNav = "Event_SetPolyNav";
    private bool isPolyNavCollTrigger = true;
    public void SetPolyNavCollider(bool isTrigger)
    {
        // The flag is stored before dispatching, so listeners that read IsPolyNavCollTrigger
        // during the event see the new value.
        isPolyNavCollTrigger = isTrigger;
        DispatchEvent(Event_SetPolyNav);
    }

    public void CheckScientistUnlock()
    {
        // The achievement unlocks only once the found count reaches the number of scientist config
        // rows. With 12 rows, finding the 12th scientist unlocks it, and 11 does not.
        int scienCount = CSVConfig<ScientistVO, ScientistCfg>.Instance.GetConfigList().Count;
        if (Visitor.GameSaveData.FoundedScientistCount >= scienCount)
        {
            Visitor.Social.UnlockAchievement(Visitor.GameData.scientistAchievementId);
        }
    }

    public bool IsPolyNavCollTrigger
    {
        get { return isPolyNavCollTrigger; }
    }

    public const string Event_DoInvalid = "Event_DoInvalid";
    public void PlayDoInvalidAction()
    {
        DispatchEvent(Event_DoInvalid);
    }

    //Bag Part
    #region
    public const string Event_ShowBag = "Event_ShowBag";
    public void ShowOrCloseBag()
    {
        // Toggles by reading the current state from BagControl, so it reaches the same result
        // whichever code opened the bag.
        ShowBag(!IsBagShow);
    }

    public void ShowBag(bool show)
    {
        this.DispatchEvent<bool>(Event_ShowBag, show);
    }

    public bool IsBagShow
    {
        get
        {
            // When BagControl does not exist yet, the bag counts as closed.
            if (BagControl.Instance != null)
            {
                return BagControl.Instance.IsBagShow;
            }
            return false;
        }
    }
    #endregion

    public bool ControlEnable
    {
        get
        {
            // Stays false until the time set by DelayTakeOverControl has passed. The field starts
            // at 0, so control is enabled from the start.
            if (Time.time < heroStuckEndTime)
            {
                return false;
            }
            return true;
        }
    }

    public bool IsAllowUseItem
    {
        get 
        {
            // With no current hero, items are allowed; with a hero, the hero's own ControlEnable
            // decides.
            if (Visitor.MonsterLevel.CurrentHero)
            {
                if (!Visitor.MonsterLevel.CurrentHero.ControlEnable)
                {
                    return false;
                }
            }
            return true; 
        }
    }

    public const string Event_MoveTo = "Event_MoveTo";

    public void MoveToScreenPos(Vector2 screenPos)
    {
        // The raw world position is kept when nothing is picked or the picked object has no
        // TouchPointFix.
        Vector3 worldPos = EgoTool.ScreenToWorldPos(screenPos);
        GameObject obj = GetObjectByScreenPos(screenPos);
        if (obj != null)
        {
            TouchPointFix fix = obj.GetComponent<TouchPointFix>();
            if (fix != null)
            {
                //如果有TouchPointFix组件，父物体需要取出fix的坐标数值，然后看起来就像fix组件本身。
                worldPos = fix.GetNearestPos(worldPos);
            }
        }
        MoveTo(worldPos);
    }

    public void MoveTo(Vector3 pos)
    {
        this.DispatchEvent(Event_MoveTo, pos);
    }

    public const string Event_StopWalking = "Event_StopWalking";
    public void StopWalking()
    {
        DispatchEvent(Event_StopWalking);
    }

    public static GameObject GetObjectByScreenPos(Vector2 screenPos)
    {
        // Picks with the main camera against the touchFixLayer set on the ObjectControl instance,
        // so ObjectControl.instance must be assigned before this is called.
        LayerMask layer = ObjectControl.instance.touchFixLayer;
        return GetObjectByScreenPos(screenPos, Camera.main, layer);
    }

    public static GameObject GetObjectByScreenPos(Vector2 screenPos, Camera camera, LayerMask layer)
    {
        return EgoTool.PickObject2D(screenPos, camera, (int)layer);
    }

    public const string Event_PlayAction = "Event_PlayAction";
    public void PlayAction(ActionClip clip)
    {
        this.DispatchEvent(Event_PlayAction, clip);
    }

    public const string Event_MoveAxis = "Event_MoveAxis";
    public void MoveAxis(float hAxis, float vAxis)
    {
        this.DispatchEvent(Event_MoveAxis, hAxis, vAxis);
    }


    public const string Event_ReSort = "Event_ReSort";
    public void ReSort()
    {
        DispatchEvent(Event_ReSort);
    }

    public void DelayTakeOverControl()
    {
        // Blocks control for half a second from now. If Time.time is 10, ControlEnable returns
        // false until 10.5.
        heroStuckEndTime = Time.time + 0.5f;
    }

    /// <summary>
    /// Counts nested opens, so IsHintAnimationOpen stays true until every HintAnimationOpened has
    /// been matched by a HintAnimationClosed.
    /// </summary>
    private EgoCounter hintAnimCounter = new EgoCounter();
    public void HintAnimationOpened()
    {
        hintAnimCounter.EnterOnce();
    }

    public void HintAnimationClosed()
    {
        hintAnimCounter.ExitOnce();
    }

    public bool IsHintAnimationOpen
    {
        get
        {
            return hintAnimCounter.HasCounter;
        }
    }

    public bool IsUICanControl
    {
        get 
        {
            // UI input is refused while the level reports a teleport in progress.
            if (Visitor.MonsterLevel.IsOnTeleport)
            {
                return false;
            }
            return true;
        }
    }

    public bool CanPause
    {
        get
        {
            //如果是是小游戏，无法暂停
            if (Visitor.Focus.IsFocusType(FocusManager.FocusType.miniGame))
            {
                return false;
            }
            return true;
        }
    }
}
