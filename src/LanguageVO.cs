/*
 * One language row: id, file, display name and the parsed LanguageId. The inited flag is set only
 * by the decoder, so default values can be told apart from decoded ones.
 */
using System;
using UnityEngine;
/// <summary>
/// 语言Settings
/// </summary>
[Serializable]
public struct LanguageVO
{
    [HideInInspector]
    public bool inited;
    public string id;
    public string file;
    public string displayName;
    [HideInInspector]
    public LanguageId languageId;

    #region Odin attribute
    private Sirenix.OdinInspector.ValueDropdownList<string> SelectionList
    {
        get
        {
            Sirenix.OdinInspector.ValueDropdownList<string> selectTypeMap = new Sirenix.OdinInspector.ValueDropdownList<string>();
            // Builds an Odin dropdown of every LanguageId name except None, using each name as
            // both the label and the value.
            foreach (string type in Enum.GetNames(typeof(LanguageId)))
            {
                if (type == LanguageId.None.ToString())
                {
                    continue;
                }
                selectTypeMap.Add(new Sirenix.OdinInspector.ValueDropdownItem<string>(type, type));
            }
            return selectTypeMap;
        }
    }
    #endregion
}
