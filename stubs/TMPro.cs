// Plain stand-in for the text mesh package (namespace TMPro): text components keep their text and
// settings; no glyphs are laid out or drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516,
		BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100,
	}

	[System.Flags]
	public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }

	public class TMP_FontAsset : ScriptableObject { }

	public abstract class TMP_Text : MaskableGraphic
	{
		protected string m_text = "";
		public virtual string text { get => m_text; set => m_text = value ?? ""; }
		public void SetText(string sourceText) => text = sourceText;
		public TMP_FontAsset font;
		public float fontSize = 36f;
		public bool enableAutoSizing, richText = true, enableWordWrapping = true;
		public FontStyles fontStyle;
		public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
		public virtual void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) { }
	}

	public class TextMeshProUGUI : TMP_Text { }
}
