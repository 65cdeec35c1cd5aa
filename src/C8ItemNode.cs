/*
 * A tile that clicks select or unselect, which shows a selection effect and holds a swappable
 * view. Clicks ask the static SelectNodeEvent or UnSelectNodeEvent whether the change is allowed,
 * and only a true answer flips the state and plays the effect. IsQuiet stays false until that
 * effect finishes, after which a selected tile raises SelectEffectFinishedEvent. The static
 * OnRecover puts every enabled tile back on its original View child.
 */
using DG.Tweening;
using PrineBex;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

public class C8ItemNode : BaseObject
{
    private bool _isSelected;

    public delegate bool C8ItemNodeEvent(C8ItemNode node);
    public static event C8ItemNodeEvent SelectNodeEvent;
    public static event C8ItemNodeEvent UnSelectNodeEvent;
    public static event UnityAction SelectEffectFinishedEvent;

    public AnimationCurve curve;
    public bool IsQuiet { get; private set; } = true;
    private Transform _view;
    private Transform _originalView;

    public PrineBex.BaseEffect selectedEffect;

    public static readonly UnityEvent OnRecover = new UnityEvent();

    private Tweener _tweener;

    protected override void OnReadyAwake()
    {
        base.OnReadyAwake();

        _originalView = _view = transform.Find("View");
    }

    protected override void OnEnable()
    {
        OnRecover.AddListener(Recover);
        if (selectedEffect)
        {
            selectedEffect.On_FinishedHandle += OnEffectFinished;
        }
    }

    protected override void OnDisable()
    {
        if (selectedEffect)
        {
            selectedEffect.On_FinishedHandle -= OnEffectFinished;
        }
        OnRecover.RemoveListener(Recover);
    }

    public void Clicked()
    {
        // With no subscriber the result is null and nothing happens; with several subscribers, the
        // last handler's answer is used.
        var isTrigger = !_isSelected
            ? SelectNodeEvent?.Invoke(this)
            : UnSelectNodeEvent?.Invoke(this);

        if (isTrigger == true) TriggerOnce();
    }

    public void TriggerOnce()
    {
        _isSelected = !_isSelected;
        IsQuiet = false;
        selectedEffect.Play(_isSelected);
    }

    private void OnEffectFinished()
    {
        IsQuiet = true;

        if (_isSelected)
        {
            SelectEffectFinishedEvent?.Invoke();
        }
    }

    public bool CheckNode()
    {
        // The tile is correct when the first child of the view it now holds has the tile's own
        // name.
        return _view.GetChild(0).name == name;
    }

    public Tweener ReplaceView(Transform newView, float duration,out Transform oldView)
    {
        oldView = _view;
        _view = newView;

        // A null view only takes the old one out, and no tween is made.
        if (!_view) return null;

        _view.SetParent(transform, true);
        _view.localScale = Vector3.one;
        _tweener?.Kill();
        _tweener = _view
            .DOLocalMove(Vector3.zero, duration)
            .SetEase(curve);
        return _tweener;


    }

    private void Recover()
    {
        _view = _originalView;
        _view.SetParent(transform, false);
    }
}
