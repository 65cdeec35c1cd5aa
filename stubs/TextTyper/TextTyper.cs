// Stand-in for Text Typer's presets and tag parser: presets carry their names, the parser splits rich text into characters and tags.
using System;
using System.Collections.Generic;

namespace RedBlueGames.Tools.TextTyper
{
    [Serializable]
    public class CurvePreset
    {
        public string Name;
    }

    [Serializable]
    public class ShakePreset
    {
        public string Name;
    }

    public static class TextTagParser
    {
        // One character of text, or one whole tag such as "<color=red>" or "</color>".
        public class TextSymbol
        {
            public string Text { get; }
            public bool IsTag { get; }

            public TextSymbol(string text, bool isTag)
            {
                Text = text;
                IsTag = isTag;
            }
        }

        public static List<TextSymbol> CreateSymbolListFromText(string text)
        {
            var symbols = new List<TextSymbol>();
            if (string.IsNullOrEmpty(text)) return symbols;
            int i = 0;
            while (i < text.Length)
            {
                int length = TagLength(text, i);
                if (length > 0)
                {
                    symbols.Add(new TextSymbol(text.Substring(i, length), true));
                    i += length;
                }
                else
                {
                    symbols.Add(new TextSymbol(text[i].ToString(), false));
                    i++;
                }
            }
            return symbols;
        }

        // A tag runs from '<' to the next '>' with no other '<' between; its name (after an optional '/') must start right away.
        static int TagLength(string text, int start)
        {
            if (text[start] != '<') return 0;
            int nameStart = start + 1 < text.Length && text[start + 1] == '/' ? start + 2 : start + 1;
            if (nameStart >= text.Length || text[nameStart] == '>' || char.IsWhiteSpace(text[nameStart])) return 0;
            for (int i = nameStart; i < text.Length; i++)
            {
                if (text[i] == '<') return 0;
                if (text[i] == '>') return i - start + 1;
            }
            return 0;
        }
    }
}
