/*
 * Base for 2D areas that turns an area on or off and filters the colliders it reacts to by tag.
 * Subclasses call CheckValid on each contact and ignore any contact that fails it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseColliderArea : BaseGameObject
{
    protected bool isValid = true;

    [TagName]
    public string filterTag = "";
    [TagName]
    public List<string> filterTags;

    /// <summary>
    /// 设置区域是否有效，当为无效时，触发无任何反应
    /// </summary>
    /// <param name="valid"></param>
    public void SetValid(bool valid)
    {
        // Switching validity also activates or deactivates the whole object, so an invalid area
        // gets no physics callbacks at all.
        if (gameObject == null)
        {
            return;
        }
        isValid = valid;
        gameObject.SetActive(valid);
    }


    /// <summary>
    /// A non-empty filterTag acts as a whitelist, while filterTags acts as a blacklist. For
    /// example, with filterTag empty and filterTags ["Enemy"], an Enemy-tagged collider is rejected
    /// and every other tag passes.
    /// </summary>
    protected bool CheckValid(Component coll)
    {
        if (!string.IsNullOrEmpty(filterTag))
        {
            if (!coll.CompareTag(filterTag))
            {
                return false;
            }
        }
        if (filterTags != null)
        {
            if (filterTags.Contains(coll.tag))
            {
                return false;
            }
        };
        return true;
    }
    public void AddFilterTag(string tag)
    {
        // The list is created on first use, and a repeated tag is not added twice.
        if (filterTags == null)
        {
            filterTags = new List<string>();
        }
        if (!filterTags.Contains(tag))
        {
            filterTags.Add(tag);
        }
    }

    public void RemoveFilterTag(string tag)
    {
        if (filterTags == null) return;
        if (filterTags.Contains(tag))
        {
            filterTags.Remove(tag);
        }
    }
}
