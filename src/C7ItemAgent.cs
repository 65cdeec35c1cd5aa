/*
 * Moves a token between numbered nodes with a DOTween sequence, using positions supplied by
 * GetNodePositionFunc. SetNode jumps there at once. MoveToNode turns to face the target, then
 * slides to it, and only on completion records the old and new node indexes and clears IsMoving.
 * Completed moves can raise the static OnMoveCompleted, which every agent shares, and a failed
 * check sends the agent back to its previous node without raising it again.
 */
using System;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

public class C7ItemAgent : BaseObject
{
    public float lookAtDuration = 0.2f;

    public int currentNodeIndex = -1;
    public int previousNodeIndex = -1;
    public bool IsMoving { get; private set; }
    public Func<int, Vector3> GetNodePositionFunc { get; set; }

    [SerializeField] public AnimationCurve rotateCurve = new AnimationCurve();
    [SerializeField] public AnimationCurve moveCurve = new AnimationCurve();
    private Sequence _sequence;

    public delegate void C7ItemAgentEvent(int previousNodeIndex, int currentNodeIndex);

    public static event C7ItemAgentEvent OnMoveCompleted;

    [SerializeField] public UnityEvent onMoveEnter;
    [SerializeField] public UnityEvent onMoveExit;

    public void SetNode(int nodeIndex)
    {
        onMoveExit.Invoke();
        _sequence?.Kill();
        var position = GetNodePositionFunc(nodeIndex);
        transform.localPosition = position;

        previousNodeIndex = currentNodeIndex;
        currentNodeIndex = nodeIndex;
        IsMoving = false;
    }

    public void MoveToNode(int nodeIndex, float duration, bool postEvent = true, bool orientate = true)
    {
        IsMoving = true;
        onMoveEnter.Invoke();

        // Completing first runs the previous move's callback so the node indexes stay current
        // before a new move, and puts the agent on the old target before the angle is taken.
        _sequence?.Complete();
        _sequence?.Kill();

        var position = GetNodePositionFunc(nodeIndex);
        var diff = position - transform.localPosition;
        // The facing angle comes from the offset; for example, a target straight above gives
        // atan2(1, 0) = 90 degrees.
        var angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

        _sequence = DOTween.Sequence();
        if (orientate)
            _sequence.Append(transform.DOLocalRotate(new Vector3(0, 0, angle), lookAtDuration)
                .SetEase(rotateCurve));
        _sequence
            .Append(transform.DOLocalMove(position, duration)
                .SetEase(moveCurve));
        _sequence.Play();

        // Assigned before PostCheckRequest is added, so listeners of OnMoveCompleted already see
        // the updated indexes.
        _sequence.onComplete = () =>
        {
            previousNodeIndex = currentNodeIndex;
            currentNodeIndex = nodeIndex;
            IsMoving = false;
            onMoveExit.Invoke();
        };
        if (postEvent) _sequence.onComplete += PostCheckRequest;
    }

    private void PostCheckRequest()
    {
        OnMoveCompleted?.Invoke(previousNodeIndex, currentNodeIndex);
    }

    public void OnMoveVerificationFailed(float duration)
    {
        // After a completed move, previousNodeIndex is the node the agent came from, so this
        // returns it there.
        MoveToNode(previousNodeIndex, duration, orientate: true, postEvent: false);
    }
}
