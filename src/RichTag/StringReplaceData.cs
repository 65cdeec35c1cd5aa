/*
 * Replaces a rich tag with two fixed strings, openingTags at its start and closingTags at its end,
 * and ignores the tag parameter.
 */
namespace RichTag
{
    public class StringReplaceData : BaseRichReplaceData
    {
        public string openingTags;
        public string closingTags;

        public override string OnStartRichText(string tagParam)
        {
            // tagParam plays no part, so any parameter written on the tag is dropped.
            return openingTags;
        }

        public override string OnEndRichText()
        {
            // A null closingTags is turned into "", so the end text is never null.
            if (string.IsNullOrEmpty(closingTags))
            {
                return "";
            }
            return closingTags;
        }

        protected override bool CanReplaceValue => false;
        protected override bool CanReplaceParams => false;
    }
}
