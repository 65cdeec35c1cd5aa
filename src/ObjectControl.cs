/*
 * Acts as the per-scene controller and publishes itself through the static instance when it wakes.
 * While enabled, it listens to window and view changes, stopping walking and closing the bag when
 * any window opens. It routes button presses, opening or closing windows only while the example
 * game view is current and the UI accepts control. It also owns a lazily created pool of hint
 * animations, keyed by the instance id of the object that asked for each one, and it serves key
 * icon data looked up by type.
 */
using System.Collections.Generic;
using PrineBex;
using UnityEngine;

public class ObjectControl : BaseGameObject
{
    public static ObjectControl instance;
    public HintAnimation hintPrefab;
    public Transform hintParent;
    public Transform uiEffectParent;
    public LayerMask touchFixLayer;
    public GameObject mainBorder;
    public GameObject gameBorder;
    public GameObject tapArea;

    [Space]
    public List<KeyIconData> keyIconDatas;

    private GameObjectPool hintPool = null;

    protected override void OnAwake()
    {
        base.OnAwake();
        instance = this;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // These listeners are removed in OnDisable, so the two calls must stay paired.
        Visitor.Window.AddListener("CHANGED", OnWindowChangeHandle);
        Visitor.View.AddListener("CHANGED", OnSceneChangeHandle);
        UpdateSceneItems();
        EnterFocus();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Visitor.Window.RemoveListener("CHANGED", OnWindowChangeHandle);
        Visitor.View.RemoveListener("CHANGED", OnSceneChangeHandle);
        ExitFocus();
    }

    void OnSceneChangeHandle()
    {
        UpdateSceneItems();
    }

    void OnWindowChangeHandle()
    {
        // An empty top window name means no window is open; any open window stops walking and
        // closes the bag.
        if (!string.IsNullOrEmpty(Visitor.Window.TopWindowName))
        {
            //打开窗口时候关闭移动
            Visitor.GameState.StopWalking();
            if (Visitor.GameState.IsBagShow)
            {
                Visitor.GameState.ShowBag(false);
            }
        }
    }

    void UpdateSceneItems()
    {
    }

    protected override void OnButtonHandle(ButtonType type)
    {
        base.OnButtonHandle(type);
        switch (type)
        {
            // Back always goes to the back handler. Pause, map, dialy and photo do nothing here;
            // every other type goes to DoGameButton.
            case ButtonType.back:
                Visitor.Back.Back();
                break;
            case ButtonType.pause:
                break;
            case ButtonType.map:
                break;
            case ButtonType.dialy:
                break;
            case ButtonType.photo:
                break;
            default:
                DoGameButton(type);
                break;
        }
    }

    protected override void OnMoveHandle(float hAxis, float vAxis)
    {
        base.OnMoveHandle(hAxis, vAxis);
    }

    public void DoGameButton(ButtonType type)
    {
        if (!Visitor.GameState.IsUICanControl)
        {
            return;
        }
        if (!Visitor.View.IsCurrentView<ExampleGameView>())
        {
            return;
        }

        switch (type)
        {
            case ButtonType.pause:
                // When pausing is not allowed, the button acts as Back and the pause window stays
                // closed.
                if (!Visitor.GameState.CanPause)
                {
                    Visitor.Back.Back();
                    break;
                }
                CheckOpenWindow(PauseWindow.Instance);
                break;
            case ButtonType.bag:
                // The bag toggles only when no window is open.
                if (string.IsNullOrEmpty(Visitor.Window.TopWindowName))
                {
                    Visitor.GameState.ShowOrCloseBag();
                }
                break;
            case ButtonType.map:
                break;
            case ButtonType.dialy:
                break;
        }
    }

    public void CheckOpenWindow(EgoWindow openWindow, BaseUIMotion motion = null)
    {
        // Pressing the button for the window that is already on top closes it; otherwise the
        // window opens and the bag is closed.
        if (Visitor.Window.IsTopWindow(openWindow))
        {
            Visitor.Window.Close(openWindow);
        }
        else
        {
            Visitor.Window.Open(openWindow, motion);
            if (Visitor.GameState.IsBagShow)
            {
                Visitor.GameState.ShowBag(false);
            }
        }
    }

    public void ShowHintDialog(GameObject by, HintOpenParam param)
    {
        var hint = GetOrCreateAnim(by);
        hint.openParam = param;
        hint.OpenMe();
    }

    public void CloseHintDialog(GameObject by)
    {
        // The pool is checked for this caller's key first, so closing a hint that was never shown
        // neither creates the pool nor spawns a hint.
        string key = by.GetInstanceID().ToString();
        if (hintPool != null && hintPool.ContainsKey(key))
        {
            var hint = GetOrCreateAnim(by);
            hint.CloseMe();
        }
    }

    HintAnimation GetOrCreateAnim(GameObject by)
    {
        if (hintPool == null)
        {
            hintPool = new GameObjectPool(hintPrefab.gameObject, hintParent);
        }
        // The key is the requesting object's instance id, so each caller gets its own hint.
        string key = by.GetInstanceID().ToString();
        return hintPool.Spawn(key).GetComponent<HintAnimation>();
    }

    public void Clean()
    {
        // The pool is created lazily, so there is nothing to clean if no hint was ever shown.
        if (hintPool == null) return;
        // Despawns the active hints and then releases the pool, but hintPool is not reset to null
        // here.
        hintPool.DespawnAllActiveObjects(true);
        hintPool.Release();
    }

    //每个场景都会会重新创建ObjectControl，所以可能出现静态变量还没赋值的情况，做保护处理
    public static KeyIconData GetKeyIconData(KeyIconType iconType)
    {
        if (instance == null)
        {
            return null;
        }
        // Returns the first entry with the matching type, or null when none matches.
        return instance.keyIconDatas.Find(data =>
        {
            if (data.keyType == iconType)
            {
                return true;
            }
            return false;
        });
    }
}
