/*
 * Fills a parent with four save-slot items drawn from a component pool, naming them Slot1 to Slot4
 * and asking each to refresh its data. OnInitialize must run first to read the prefab and parent
 * from the ReferenceCollector.
 */
using PrineBex;
using UnityEngine;

public class ExampleSaveSlotModule : EgoComponent
{
    private GameObject slotItemPrefab;
    private Transform slotParent;
    private ComponentPool<ExampleSaveSlotItem> slotPool;

    protected override void OnInitialize()
    {
        base.OnInitialize();
        var collector = GetComponent<ReferenceCollector>();
        slotItemPrefab = collector.Get<GameObject>("ExampleSaveSlotItem");
        slotParent = collector.Get<Transform>("SlotParent");
    }

    public void UpdateData()
    {
        // The pool is created lazily on the first refresh, after OnInitialize has set the prefab
        // and parent.
        if (slotPool == null)
        {
            slotPool = new ComponentPool<ExampleSaveSlotItem>(slotItemPrefab, slotParent);
        }

        for (int i = 0; i < 4; i++)
        {
            // Keys 0 to 3 map to slot names Slot1 to Slot4; with i = 2 the key is "2" and the name
            // is Slot3.
            var item = slotPool.Spawn(i.ToString());
            item.slotName = "Slot" + (i + 1);
            item.UpdateSlotData();
        }
    }
}
