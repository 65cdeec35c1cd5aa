/*
 * Grid cell state for the path puzzle: each cell is disabled, empty or full, and ChangeType shows
 * the background and light objects to match.
 */
using System.Security.Cryptography.X509Certificates;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StateF0A : BaseObject
{
    public enum ItemType
    {
        empty,
        disable,
        full
    }
    
    public GameObject child;
    
    public ItemType itemType;

    public GameObject bg;
    public GameObject lightItem;

    public EgoPoint2 currentIndex;

    public void ChangeType(ItemType type)
    {
        // Shorthand that passes false for useTween.
        ChangeType(type, false);
    }

    public void ChangeType(ItemType type, bool useTween)
    {
        itemType = type;
        switch (type)
        {
            // Disabled hides both objects, empty shows only the background, and full shows both.
            case ItemType.disable:
            {
                bg.SetActive(false);
                lightItem.SetActive(false);
                break;
            }
            case ItemType.empty:
            {
                bg.SetActive(true);
                lightItem.SetActive(false);
                break;
            }
            case ItemType.full:
            {       
                bg.SetActive(true);
                lightItem.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// True only for the full type.
    /// </summary>
    public bool IsFull => itemType == ItemType.full;
}
