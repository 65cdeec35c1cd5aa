/*
 * Base grid item with type, grid index and neighbours; its hooks do nothing until overridden.
 */
using UnityEngine;

public class C18Item : BaseObject
{
    public C18ItemType itemType;

    public EgoPoint2 Index;
    public C18Item[] arounds;

    public virtual void Recover(int state)
    {

    }
    
    public virtual void TandemTrigger(bool useEffect)
    {

    }

    public virtual void OnUnLock()
    {

    }
}
