/*
 * Runs a two-token puzzle over nodes joined by lines. Clicking a node sends an idle token that
 * stands at the other end of a line to that node. When moves finish, tokens on different nodes
 * mark the reached node and fade the lines at the node they left. Tokens meeting on one node
 * unlock the game only if every other node is in Trigger state; otherwise both go back. Static
 * node and agent events are hooked on ready-awake and released on destroy.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Sirenix.Utilities;
using UnityEngine;

public class C7MiniGame : BaseMiniGame
{
    public int agentSn1;
    public int agentSn2;

    [SerializeField, ReadOnly, Space] private C7ItemAgent[] agents;
    [SerializeField, ReadOnly, Space] private C7ItemNode[] nodes;
    [SerializeField, ReadOnly] private C7ItemLine[] lines;

    public float moveDuration = 1f;

    protected override void OnReadyAwake()
    {
        C7ItemNode.OnNodeClick += CheckTrigger;
        C7ItemAgent.OnMoveCompleted += CheckMoveResult;

        foreach (var agent in agents)
        {
            agent.GetNodePositionFunc = GetNodePosition;
        }
    }

    protected override void OnReplayHandle()
    {
        RecoverGame();
    }

    protected override void OnShowingHandle()
    {
        RecoverGame();
    }

    protected override void OnDestroy()
    {
        C7ItemAgent.OnMoveCompleted -= CheckMoveResult;
        C7ItemNode.OnNodeClick -= CheckTrigger;
    }


    private void RecoverGame()
    {
        agents[0].SetNode(agentSn1);
        agents[1].SetNode(agentSn2);

        for (var i = 0; i < nodes.Length; i++)
        {
            var node = nodes[i];
            // Nodes are matched to the start indexes by array position, and the two start nodes
            // begin as Trigger.
            node.state = i != agentSn1 && i != agentSn2 ? C7ItemState.Default : C7ItemState.Trigger;
            node.Refresh();
        }

        foreach (var line in lines)
        {
            line.Recover();
        }
    }

    private Vector3 GetNodePosition(int nodeIndex)
    {
        return nodes.GetValueFromArray(nodeIndex)?.nodePosition ?? Vector3.zero;
    }

    private void CheckTrigger(int nodeIndex)
    {
        if (agents[0].IsMoving) return;
        if (agents[1].IsMoving) return;

        foreach (var line in lines)
        {
            if (nodeIndex == line.leftIndex)
            {
                foreach (var agent in agents)
                {
                    if (agent.IsMoving) continue;
                    if (agent.currentNodeIndex != line.rightIndex) continue;

                    agent.MoveToNode(nodeIndex, moveDuration);
                    break;
                }
            }
            else if (nodeIndex == line.rightIndex)
            {
                foreach (var agent in agents)
                {
                    if (agent.IsMoving) continue;
                    if (agent.currentNodeIndex != line.leftIndex) continue;
                    agent.MoveToNode(nodeIndex, moveDuration);
                    break;
                }
            }
        }
    }

    private void CheckMoveResult(int previousNodeIndex, int currentNodeIndex)
    {
        var agent1 = agents[0];
        var agent2 = agents[1];

        // 等待移动动画播放完毕
        if (agent1.IsMoving) return;
        if (agent2.IsMoving) return;


        // Reached only after the last of two concurrent moves finishes; the first one's call stops
        // at the checks above.
        if (agent1.currentNodeIndex == agent2.currentNodeIndex)
        {

            foreach (var node in nodes)
            {
                // Any node other than the meeting node that is not in Trigger state fails the
                // check.
                if (node.index == currentNodeIndex) continue;
                if (node.state == C7ItemState.Trigger) continue;

                agent1.OnMoveVerificationFailed(moveDuration);
                agent2.OnMoveVerificationFailed(moveDuration);

                return;
            }

            UnLock();
        }
        else
        {
            nodes.ForEach(node => node.OnMoveVerificationPassed(currentNodeIndex));
            lines.ForEach(line => line.OnMoveVerificationPassed(previousNodeIndex));
        }
    }
}
