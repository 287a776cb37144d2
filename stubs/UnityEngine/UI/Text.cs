// Stand-in for Unity's UnityEngine.UI.Text, TextGenerator and TextGenerationSettings, and the text
// enum HorizontalWrapMode. No glyphs are laid out: the sizes are a plain estimate, each character
// fontSize * 0.5 wide, lines wrapped at spaces to the width and each line fontSize * lineSpacing
// high.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>
    /// Unity's HorizontalWrapMode also has Overflow; only Wrap is defined here.
    /// </summary>
    public enum HorizontalWrapMode
    {
        Wrap = 0
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
    }

    public sealed class TextGenerator
    {
        private static readonly Regex RichTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);
        private const float CharWidth = 0.5f;

        // Results are in pixels: the sizes scaled by the settings' scale factor, as Unity's are.
        private static float Scale(TextGenerationSettings settings)
        {
            return settings.scaleFactor > 0f ? settings.scaleFactor : 1f;
        }

        private static string Visible(string str, TextGenerationSettings settings)
        {
            str = str ?? "";
            return settings.richText ? RichTag.Replace(str, "") : str;
        }

        // The lines the text takes: its own lines, each wrapped at spaces to the given width when
        // it is positive (a word longer than the width is broken).
        private static List<string> Lines(string str, int fontSize, float width)
        {
            var lines = new List<string>();
            float charWidth = fontSize * CharWidth;
            int perLine = width > 0f && charWidth > 0f ? Math.Max(1, (int)Math.Floor(width / charWidth)) : int.MaxValue;
            foreach (string raw in str.Replace("\r", "").Split('\n'))
            {
                string rest = raw;
                while (rest.Length > perLine)
                {
                    int cut = rest.LastIndexOf(' ', perLine);
                    if (cut <= 0)
                    {
                        lines.Add(rest.Substring(0, perLine));
                        rest = rest.Substring(perLine);
                    }
                    else
                    {
                        lines.Add(rest.Substring(0, cut));
                        rest = rest.Substring(cut + 1);
                    }
                }
                lines.Add(rest);
            }
            return lines;
        }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            float longest = 0f;
            foreach (string line in Lines(Visible(str, settings), settings.fontSize, 0f))
            {
                longest = Math.Max(longest, line.Length * settings.fontSize * CharWidth);
            }
            return longest * Scale(settings);
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            float width = settings.horizontalOverflow == HorizontalWrapMode.Wrap ? settings.generationExtents.x : 0f;
            int count = Lines(Visible(str, settings), settings.fontSize, width).Count;
            return count * settings.fontSize * settings.lineSpacing * Scale(settings);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private bool m_RichText = true;
        [SerializeField] private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private string m_Text = "";
        private TextGenerator m_TextCacheForLayout;

        public virtual string text
        {
            get { return m_Text; }
            // Unity's setter also marks the vertices and layout dirty when the text changes; this
            // one only stores the string.
            set { m_Text = value ?? ""; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        public TextGenerator cachedTextGeneratorForLayout
        {
            get { return m_TextCacheForLayout ?? (m_TextCacheForLayout = new TextGenerator()); }
        }

        // Pixels per canvas unit: the canvas's scale factor.
        public float pixelsPerUnit
        {
            // Unity's Text uses the canvas scale factor only for a dynamic or missing font, and
            // for a non-dynamic font returns the font's size over fontSize; this stub always uses
            // the scale factor, or 1 without a canvas or with a factor of zero or less.
            get
            {
                Canvas c = canvas;
                return c == null || c.scaleFactor <= 0f ? 1f : c.scaleFactor;
            }
        }

        /// <summary>
        /// Unity also fills in alignment, colour, font style, vertical overflow, pivot and best-fit
        /// values here; this stub copies only the fields its estimating TextGenerator reads.
        /// </summary>
        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            var settings = new TextGenerationSettings();
            settings.generationExtents = extents;
            settings.font = m_Font;
            settings.fontSize = m_FontSize;
            settings.scaleFactor = pixelsPerUnit;
            settings.richText = m_RichText;
            settings.lineSpacing = m_LineSpacing;
            settings.horizontalOverflow = m_HorizontalOverflow;
            return settings;
        }
    }
}
