// Stand-in for Unity's 3D Collider, the type of what OnTriggerEnter/Stay/Exit receive; no 3D collider is made here, so none is ever raised.
namespace UnityEngine
{
    public abstract class Collider : Behaviour { }
}
