/*
 * Renders a small markup subset (font, b, shadow, a) as styled, wrapped and aligned words, and
 * raises AnchorClicked for links. Setting Text runs ParseMarkup, which flattens the markup into
 * m_Words, and then LayoutWords, which measures and positions those words. Size, alignment and
 * hint changes rerun only the layout. OnPaint draws each word at its Bounds, and the mouse
 * handlers hit-test the same Bounds to track the hovered anchor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using GFramework.View.Text;

namespace GFramework.WinForm
{
	public class GMarkupLabel : Control
	{
		/// <summary>
		/// MeasureTrailingSpaces keeps a measured lone space from shrinking to zero width; the
		/// space width in LayoutWords depends on it.
		/// </summary>
		private static readonly StringFormat m_Format = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.MeasureTrailingSpaces };
		/// <summary>
		/// Shared 1x1 surface that measures text outside painting; its hint is set on each layout
		/// so it matches the hint OnPaint uses.
		/// </summary>
		private static readonly Graphics m_Measure = Graphics.FromImage(new Bitmap(1, 1));
		private List<GTextWord> m_Words = new List<GTextWord>();
		private ParagraphAlign m_ParagraphAlign;
		private TextRenderingHint m_RenderingHint;
		/// <summary>
		/// The anchor under the mouse, or null. OnPaint compares it by reference, so every word of
		/// that link is underlined together.
		/// </summary>
		private GAnchorClickEventData m_HoverAnchor;

		public event GEventHandler AnchorClicked;

		public ParagraphAlign ParagraphAlign
		{
			get
			{
				return m_ParagraphAlign;
			}
			set
			{
				m_ParagraphAlign = value;
				LayoutWords();
			}
		}
		public TextRenderingHint RenderingHint
		{
			get
			{
				return m_RenderingHint;
			}
			set
			{
				m_RenderingHint = value;
				LayoutWords();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			ParseMarkup();
			LayoutWords();
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			LayoutWords();
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// If bounds overlap, the later word wins; a word without an anchor yields null, which
			// restores the default cursor.
			GAnchorClickEventData TheAnchor = null;
			foreach (GTextWord AWord in m_Words)
			{
				if (AWord.Bounds.Contains(e.Location))
				{
					TheAnchor = AWord.Anchor;
				}
			}
			SetHoverAnchor(TheAnchor);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			SetHoverAnchor(null);
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			// A click uses the anchor recorded by the last mouse move and does not hit-test again.
			if (e.Button == MouseButtons.Left && m_HoverAnchor != null && AnchorClicked != null)
			{
				AnchorClicked(new GEventArgs(m_HoverAnchor));
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.TextRenderingHint = m_RenderingHint;
			foreach (GTextWord AWord in m_Words)
			{
				if (!AWord.ShadowColor.IsEmpty)
				{
					using (Brush TheShadow = new SolidBrush(Color.FromArgb(AWord.Blurred ? 40 : 255, AWord.ShadowColor)))
					{
						// Solid: only i = 4, giving an opaque offset of (2,2). Blurred: i runs
						// 0..8, a 3x3 grid of offsets from 1 to 3 on each axis at alpha 40.
						for (int i = AWord.Blurred ? 0 : 4; i < (AWord.Blurred ? 9 : 5); i++)
						{
							e.Graphics.DrawString(AWord.Text, AWord.Font, TheShadow, AWord.Bounds.X + 1 + i % 3, AWord.Bounds.Y + 1 + i / 3, m_Format);
						}
					}
				}
				using (Brush TheBrush = new SolidBrush(AWord.Color))
				{
					e.Graphics.DrawString(AWord.Text, AWord.Font, TheBrush, AWord.Bounds.Location, m_Format);
					if (AWord.Anchor != null && AWord.Anchor == m_HoverAnchor)
					{
						// One-pixel underline two pixels above the word's bottom, in the word's
						// own color.
						e.Graphics.FillRectangle(TheBrush, AWord.Bounds.X, AWord.Bounds.Bottom - 2, AWord.Bounds.Width, 1);
					}
				}
			}
		}

		private void SetHoverAnchor(GAnchorClickEventData anchor)
		{
			// Repaints only when the hovered anchor changes, because mouse moves arrive
			// continuously.
			if (anchor != m_HoverAnchor)
			{
				m_HoverAnchor = anchor;
				Cursor = anchor == null ? Cursors.Default : Cursors.Hand;
				Invalidate();
			}
		}
		private void ParseMarkup()
		{
			m_Words.Clear();
			GTextWord TheBase = new GTextWord { Font = Font, Color = ForeColor };
			// The top of the stack is the style in effect: each start tag pushes a modified copy
			// and each end tag pops it.
			Stack<GTextWord> TheStyles = new Stack<GTextWord>(new[] { TheBase });
			bool TheSpace = false;
			try
			{
				// Fragment conformance accepts several top-level nodes and bare text, so plain
				// text parses as well.
				XmlReader TheReader = XmlReader.Create(new StringReader(Text), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment });
				while (TheReader.Read())
				{
					XmlNodeType TheType = TheReader.NodeType;
					if (TheType == XmlNodeType.Element)
					{
						GTextWord TheStyle = TheStyles.Peek().Clone();
						string TheColor = TheReader.GetAttribute("color");
						string TheSize = TheReader.GetAttribute("size");
						if (TheReader.Name == "font")
						{
							// Face and size fall back to the current font. XmlConvert parses the
							// size culture-invariantly, so "8.5" works under any culture.
							TheStyle.Font = new Font(TheReader.GetAttribute("face") ?? TheStyle.Font.FontFamily.Name, TheSize == null ? TheStyle.Font.Size : XmlConvert.ToSingle(TheSize), TheStyle.Font.Style);
							TheStyle.Color = TheColor == null ? TheStyle.Color : ColorTranslator.FromHtml(TheColor);
						}
						else if (TheReader.Name == "b")
						{
							TheStyle.Font = new Font(TheStyle.Font, TheStyle.Font.Style | FontStyle.Bold);
						}
						else if (TheReader.Name == "shadow")
						{
							TheStyle.ShadowColor = TheColor == null ? Color.Gray : ColorTranslator.FromHtml(TheColor);
							TheStyle.Blurred = TheReader.GetAttribute("style") == "blurred";
						}
						else if (TheReader.Name == "a")
						{
							TheStyle.Anchor = new GAnchorClickEventData(TheReader.GetAttribute("href"));
							TheStyle.Color = Color.Blue;
						}
						// Self-closing elements produce no EndElement, so pushing their style
						// would unbalance the stack.
						if (!TheReader.IsEmptyElement)
						{
							TheStyles.Push(TheStyle);
						}
					}
					else if (TheType == XmlNodeType.EndElement)
					{
						TheStyles.Pop();
					}
					else if (TheType == XmlNodeType.Text || TheType == XmlNodeType.Whitespace)
					{
						// The returned flag carries trailing whitespace into the next text node,
						// so whitespace between tags still separates words.
						TheSpace = AddWords(TheReader.Value, TheStyles.Peek(), TheSpace);
					}
				}
			}
			catch (Exception)
			{
				// Any failure, such as malformed XML or a bad color or size, drops the partial
				// words and shows the raw Text, tags included, in the base style.
				m_Words.Clear();
				AddWords(Text, TheBase, false);
			}
		}
		/// <summary>
		/// Example: " a b " with space false splits to "", "a", "b", "". Both "a" and "b" get
		/// SpaceBefore true, and the final empty part makes the method return true.
		/// </summary>
		private bool AddWords(string text, GTextWord style, bool space)
		{
			if (style.Anchor != null)
			{
				// The text is appended before splitting, so the anchor's Text keeps its whitespace
				// across text nodes.
				style.Anchor.Text += text;
			}
			// Split() breaks on every whitespace character and yields empty strings for leading,
			// trailing or repeated whitespace.
			string[] TheParts = text.Split();
			for (int i = 0; i < TheParts.Length; i++)
			{
				space |= i > 0;
				if (TheParts[i].Length > 0)
				{
					GTextWord TheWord = style.Clone();
					TheWord.Text = TheParts[i];
					TheWord.SpaceBefore = space;
					m_Words.Add(TheWord);
					space = false;
				}
			}
			return space;
		}
		/// <summary>
		/// Fills lines greedily with X starting at 0; padding and alignment are added later in
		/// PlaceLine. On overflow, the break moves back to the nearest word with SpaceBefore, so
		/// pieces joined by tags stay together. If there is no such word, the overflowing word
		/// stays on the line.
		/// </summary>
		private void LayoutWords()
		{
			float TheWidth = ClientSize.Width - Padding.Horizontal;
			float TheTop = Padding.Top;
			float TheX = 0;
			int TheLineStart = 0;
			m_Measure.TextRenderingHint = m_RenderingHint;
			for (int i = 0; i < m_Words.Count; i++)
			{
				GTextWord TheWord = m_Words[i];
				TheWord.Bounds.Size = m_Measure.MeasureString(TheWord.Text, TheWord.Font, PointF.Empty, m_Format);
				// The first word of a line gets no leading space width.
				float TheSpace = i > TheLineStart && TheWord.SpaceBefore ? m_Measure.MeasureString(" ", TheWord.Font, PointF.Empty, m_Format).Width : 0;
				if (TheX + TheSpace + TheWord.Bounds.Width > TheWidth)
				{
					int TheBreak = i;
					while (TheBreak > TheLineStart && !m_Words[TheBreak].SpaceBefore)
					{
						TheBreak--;
					}
					if (TheBreak > TheLineStart)
					{
						TheTop = PlaceLine(TheLineStart, TheBreak, TheWidth, TheTop, false);
						TheLineStart = TheBreak;
						TheX = 0;
						// The words after the break were positioned for the old line, so i++
						// resumes at TheBreak.
						i = TheBreak - 1;
						continue;
					}
				}
				TheWord.Bounds.X = TheX + TheSpace;
				TheX = TheWord.Bounds.Right;
			}
			// The final line is flagged last so Justify leaves it unstretched.
			PlaceLine(TheLineStart, m_Words.Count, TheWidth, TheTop, true);
			Invalidate();
		}
		/// <summary>
		/// Bottom-aligns the words to the tallest one and shifts them right; returns the next
		/// line's top. Example: width 200 and last Right 150 give 50 free. Center shifts by 25 and
		/// Right by 50; Justify with two gaps adds 25 at each gap, cumulatively.
		/// </summary>
		private float PlaceLine(int start, int end, float width, float top, bool last)
		{
			float TheHeight = 0;
			int TheGaps = 0;
			for (int i = start; i < end; i++)
			{
				TheHeight = Math.Max(TheHeight, m_Words[i].Bounds.Height);
				if (i > start && m_Words[i].SpaceBefore)
				{
					TheGaps++;
				}
			}
			float TheFree = end > start ? width - m_Words[end - 1].Bounds.Right : 0;
			float TheShift = Padding.Left + (m_ParagraphAlign == ParagraphAlign.Center ? TheFree / 2 : m_ParagraphAlign == ParagraphAlign.Right ? TheFree : 0);
			// If TheGaps is zero, this value is never applied, because no word meets the gap
			// condition below.
			float TheGap = m_ParagraphAlign == ParagraphAlign.Justify && !last ? TheFree / TheGaps : 0;
			for (int i = start; i < end; i++)
			{
				if (i > start && m_Words[i].SpaceBefore)
				{
					TheShift += TheGap;
				}
				m_Words[i].Bounds.X += TheShift;
				m_Words[i].Bounds.Y = top + TheHeight - m_Words[i].Bounds.Height;
			}
			return top + TheHeight;
		}
	}
}
