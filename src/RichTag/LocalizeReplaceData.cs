/*
 * Supplies the opening text of a rich tag from localized content. A non-empty tag parameter is
 * used directly; otherwise localizeId is resolved through LocalizationManager. The closing text is
 * always empty.
 */
using System.Collections;
using UnityEngine;

namespace RichTag
{
    public class LocalizeReplaceData : BaseRichReplaceData
    {
        private IEnumerable SelectionList
        {
            get
            {
                return LocalizationCfg.TextDropDownItems;
            }
        }
        public string localizeId;
        public override string OnStartRichText(string tagParam)
        {
            // Any non-empty parameter overrides localizeId. Null or "" falls through to the
            // lookup.
            if (!string.IsNullOrEmpty(tagParam))
            {
                return tagParam;
            }
            return LocalizationManager.Instance.GetLocalization(localizeId);
        }

        public override string OnEndRichText()
        {
            return "";
        }
    }
}
