// Stand-in for Unity's ISerializationCallbackReceiver: Instantiate and prefab loading call it around the copy of an object's serialized fields.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
