/*
 * Steers one pathfinding agent: MoveToPosition sets its destination and requests a path, Stop
 * clears its path, and SetSpeed caps its speed, all through the lazily cached CurrentAI.
 */
using UnityEngine;

namespace Pathfinding
{
    /// <summary>
    /// Moves an <see cref="IAstarAI"/> agent towards given positions.
    /// </summary>
    [HelpURL("https://arongranberg.com/astar/documentation/stable/targetmover.html")]
    public class PlayerMover : VersionedMonoBehaviour
    {
        public Transform agent;
        public bool use2D = true;
        public PathUtilities.FormationMode formationMode;
        private IAstarAI ai;

        public void Start()
        {
        }

        public void Stop()
        {
            CurrentAI.SetPath(null);
        }

        public void MoveToPosition(Vector3 newPosition)
        {
            if (use2D)
            {
                // Flattens the target onto the z = 0 plane for 2D use.
                newPosition.z = 0;
            }

            // cancel all coroutines
            StopAllCoroutines();
            var inCameraView = false;
            if (CurrentAI != null)
            {
                CurrentAI.destination = newPosition;
                // inCameraView is false here, so every call that finds an agent requests a new
                // path.
                if (!inCameraView)
                    CurrentAI.SearchPath();
            }
        }

        public void SetSpeed(float speed)
        {
            CurrentAI.maxSpeed = speed;
        }

        public IAstarAI CurrentAI
        {
            get
            {
                // Searches the agent transform until a component is found, then reuses it.
                if (ai == null) ai = this.agent.GetComponent<IAstarAI>();
                return ai;
            }
        }
    }
}
