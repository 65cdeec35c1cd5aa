using System;
using DG.Tweening;
using PrineBex;
using UnityEngine;

/// <summary>
/// 主角：听从点击移动、停止行走和动作片段，进出关卡时播放传送效果
/// </summary>
public class Hero : BaseObject
{
    [Header("Hero")]
    public float walkSpeed = 3f;
    public float teleportDuration = 0.5f;

    private bool _isWalking;
    private Vector3 _walkTarget;
    private Action _walkFinish;
    private ActionClip _currentClip;
    private bool _isTeleporting;

    /// <summary>
    /// 关卡的体型控制器，进入关卡时设置
    /// </summary>
    public HeroSizeControl HeroSizeCtl { get; set; }

    /// <summary>
    /// 播放动作片段或传送时，玩家不能控制主角
    /// </summary>
    public bool ControlEnable => _currentClip == null && !_isTeleporting;

    protected override void OnAwake()
    {
        base.OnAwake();
        // Each handler added here must be removed with the same handler in OnDestroy.
        Visitor.GameState.AddListener<Vector3>(GameStateController.Event_MoveTo, OnMoveTo);
        Visitor.GameState.AddListener(GameStateController.Event_StopWalking, OnStopWalking);
        Visitor.GameState.AddListener<ActionClip>(GameStateController.Event_PlayAction, OnPlayAction);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Visitor.GameState.RemoveListener<Vector3>(GameStateController.Event_MoveTo, OnMoveTo);
        Visitor.GameState.RemoveListener(GameStateController.Event_StopWalking, OnStopWalking);
        Visitor.GameState.RemoveListener<ActionClip>(GameStateController.Event_PlayAction, OnPlayAction);
    }

    void Update()
    {
        if (!_isWalking)
        {
            return;
        }

        // MoveTowards never overshoots, so the position lands exactly on the target and the check
        // below becomes true.
        transform.position = Vector3.MoveTowards(transform.position, _walkTarget, walkSpeed * Time.deltaTime);
        if (transform.position != _walkTarget)
        {
            return;
        }

        _isWalking = false;
        // The handle is cleared before it runs, so a finish that starts a new walk keeps that
        // walk's handle.
        Action finish = _walkFinish;
        _walkFinish = null;
        finish?.Invoke();
    }

    private void OnMoveTo(Vector3 pos)
    {
        // Player move requests are ignored while an action clip plays or during a teleport.
        if (!ControlEnable)
        {
            return;
        }
        WalkToPosition(pos, false, null, new WalkExtraProperty());
    }

    /// <summary>
    /// A walk the player stopped ends where it is, without its finish handle.
    /// </summary>
    private void OnStopWalking()
    {
        if (!ControlEnable)
        {
            return;
        }
        _isWalking = false;
        _walkFinish = null;
    }

    private void OnPlayAction(ActionClip clip)
    {
        _currentClip = clip;
        // Control returns only when the clip calls its finish callback.
        clip.PlayAction(this, () => { _currentClip = null; });
    }

    /// <summary>
    /// 走到某个位置，到达后调用finish（调用者都传 immediately = false）
    /// </summary>
    public void WalkToPosition(Vector3 pos, bool immediately, Action finish, WalkExtraProperty property)
    {
        // Without a forced face the hero turns towards the side it walks to.
        if (property.forceFace != EgoDirection.none)
        {
            ChangeFace(property.forceFace);
        }
        else if (pos.x != transform.position.x)
        {
            // A target straight above or below keeps the current face.
            ChangeFace(pos.x < transform.position.x ? EgoDirection.left : EgoDirection.right);
        }

        _walkTarget = pos;
        // A new walk replaces the previous target and drops its finish handle without running it.
        _walkFinish = finish;
        _isWalking = true;
    }

    public void SetPosition(Vector3 pos)
    {
        transform.position = pos;
    }

    /// <summary>
    /// 左右朝向翻转主角的x缩放，其他方向保持不变
    /// </summary>
    public void ChangeFace(EgoDirection face)
    {
        if (face != EgoDirection.left && face != EgoDirection.right)
        {
            return;
        }
        Vector3 scale = transform.localScale;
        // Only the sign of x changes, so the size is kept; for example, x 2 facing left becomes
        // -2.
        scale.x = face == EgoDirection.left ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        transform.localScale = scale;
    }

    /// <summary>
    /// 传送离开：主角缩小消失后回调，之后一直不可控制，直到关卡被卸载
    /// </summary>
    public void TeleportOut(Action complete)
    {
        _isTeleporting = true;
        // complete is called without a null check, so callers must pass one.
        transform.DOScale(Vector3.zero, teleportDuration).OnComplete(() => { complete(); });
    }

    /// <summary>
    /// 传送进入：主角从无放大到原来的大小，之后恢复控制并回调
    /// </summary>
    public void TeleportIn(Action complete)
    {
        _isTeleporting = true;
        // Captured before zeroing, so the hero grows back to its earlier size, facing sign
        // included.
        Vector3 scale = transform.localScale;
        transform.localScale = Vector3.zero;
        transform.DOScale(scale, teleportDuration).OnComplete(() =>
        {
            // Control is restored before complete runs, so code in complete already sees
            // ControlEnable as true.
            _isTeleporting = false;
            complete();
        });
    }
}
