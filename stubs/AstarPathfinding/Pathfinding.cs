// Stand-in for the A* Pathfinding Project's agent interface and helpers as the game's PlayerMover uses them; no agent is implemented here.
using UnityEngine;

namespace Pathfinding
{
    public class VersionedMonoBehaviour : MonoBehaviour { }

    // A computed path; the game only hands null to an agent to clear its current one.
    public abstract class Path { }

    public interface IAstarAI
    {
        Vector3 destination { get; set; }
        float maxSpeed { get; set; }
        void SearchPath();
        void SetPath(Path path);
    }

    public static class PathUtilities
    {
        public enum FormationMode { }
    }
}
