/*
 * Holds one word with its style and laid-out bounds; it also serves as a style template. Clone is
 * shallow, so Font and Anchor references are shared.
 */
using System.Drawing;

namespace GFramework.View.Text
{
	internal class GTextWord
	{
		public string Text;
		public Font Font;
		public Color Color;
		public Color ShadowColor;
		public bool Blurred;
		public GAnchorClickEventData Anchor;
		public bool SpaceBefore;
		public RectangleF Bounds;

		public GTextWord Clone()
		{
			return (GTextWord)MemberwiseClone();
		}
	}
}
