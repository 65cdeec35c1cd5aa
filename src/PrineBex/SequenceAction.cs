using System.Collections.Generic;

namespace PrineBex
{
    /// <summary>
    /// 顺序执行的节点：逐个启动子节点，全部完成后 COMPLETE，任一失败即 FAIL(reason)
    /// </summary>
    public class SequenceAction : NodeAction
    {
        private readonly List<NodeAction> _actions = new List<NodeAction>();
        private int _index;

        public void AddAction(NodeAction action)
        {
            _actions.Add(action);
        }

        protected override void OnStartImplement()
        {
            // Starting at -1 makes the first Next() run child 0, and restarting always begins from
            // the first child. With no children, Next() finishes the sequence at once.
            _index = -1;
            Next();
        }

        private void Next()
        {
            _index++;
            if (_index >= _actions.Count)
            {
                FinishCallBack();
                return;
            }
            NodeAction action = _actions[_index];
            // Listeners are attached before Start(), so a child that completes or fails inside
            // Start() is still heard.
            action.AddListener(EventIds.COMPLETE, OnActionComplete);
            action.AddListener<string>("FAIL", OnActionFail);
            action.Start();
        }

        private void Unhook(NodeAction action)
        {
            action.RemoveListener(EventIds.COMPLETE, OnActionComplete);
            action.RemoveListener<string>("FAIL", OnActionFail);
        }

        private void OnActionComplete()
        {
            Unhook(_actions[_index]);
            // The sequence may have been stopped inside a child's callback. In that case no
            // further child is started.
            if (IsRunning) Next();
        }

        private void OnActionFail(string reason)
        {
            Unhook(_actions[_index]);
            // The remaining children are never started after a failure.
            FailCallBack(reason);
        }

        protected override void OnDisposeHandle()
        {
            // Only a child that is in range, and so may still be running, is unhooked and stopped.
            if (_index >= 0 && _index < _actions.Count)
            {
                Unhook(_actions[_index]);
                _actions[_index].Stop();
            }
        }
    }
}
