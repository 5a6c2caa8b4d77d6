// Stand-in for Unity 4's TextMesh: the text and how it would be laid out; nothing is drawn.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1, lineSpacing = 1, tabSize = 4;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public TextAlignment alignment = TextAlignment.Left;
	}
}
