// Stand-in for Unity UI (UnityEngine.UI: Graphic, Image, RawImage, Text, Selectable, Button), UnityEngine.EventSystems
// (UIBehaviour) and the text layout API (TextGenerator, TextGenerationSettings, UICharInfo). Layout has no font:
// every character advances by the font size (rich-text tags take no room), laid out left to right from the left edge
// of the rect; cursorPos.x is counted from the rect's centre, as Unity does for a centred pivot.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
            => new TextGenerationSettings { fontSize = fontSize, generationExtents = extents, richText = true };
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }
}

namespace UnityEngine
{
    public struct TextGenerationSettings
    {
        public int fontSize;
        public Vector2 generationExtents;
        public bool richText;
    }

    public struct UICharInfo
    {
        public Vector2 cursorPos;
        public float charWidth;
    }

    public class TextGenerator
    {
        UICharInfo[] m_chars = new UICharInfo[0];
        // one entry per character plus the end-of-text position, as Unity returns
        public bool Populate(string str, TextGenerationSettings settings)
        {
            var list = new List<UICharInfo>();
            float x = -settings.generationExtents.x / 2;
            bool tag = false;
            for (int i = 0; i <= str.Length; i++)
            {
                if (i < str.Length && settings.richText && str[i] == '<' && str.IndexOf('>', i) > i) tag = true;
                float w = i == str.Length || tag ? 0 : settings.fontSize;
                list.Add(new UICharInfo { cursorPos = new Vector2(x, 0), charWidth = w });
                if (tag && str[i] == '>') tag = false;
                x += w;
            }
            m_chars = list.ToArray();
            return true;
        }
        public UICharInfo[] GetCharactersArray() => m_chars;
    }
}
