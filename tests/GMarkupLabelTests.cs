/*
 * Tests GMarkupLabel by drawing it to bitmaps and locating pixels by color, so the assertions
 * check rendered output. NewLabel makes a white label 100 pixels high, Draw sets Text and captures
 * the result, and Find and Ink return bounding boxes of matching pixels. ClickLabel calls the
 * protected mouse handlers to simulate hover and click.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using GFramework.View.Text;
using GFramework.WinForm;
using GFrameworkTest;
using Xunit;

namespace GFramework.Tests
{
	public class GMarkupLabelTests
	{
		private class ClickLabel : GMarkupLabel
		{
			public GEventArgs ClickAt(int x, int y)
			{
				GEventArgs TheArgs = null;
				// Each call adds another handler; TheArgs stays null when no anchor is hovered.
				AnchorClicked += args => TheArgs = args;
				MouseEventArgs TheMouse = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
				// The move must come first, because the click acts only on the anchor set by
				// hovering.
				OnMouseMove(TheMouse);
				OnMouseClick(TheMouse);
				return TheArgs;
			}
		}

		private static ClickLabel NewLabel(int width)
		{
			return new ClickLabel { BackColor = Color.White, Size = new Size(width, 100) };
		}
		private static Bitmap Draw(GMarkupLabel label, string text)
		{
			label.Text = text;
			Bitmap TheBitmap = new Bitmap(label.Width, label.Height);
			label.DrawToBitmap(TheBitmap, label.ClientRectangle);
			return TheBitmap;
		}
		private static Rectangle Find(Bitmap bitmap, Predicate<Color> match, int top = 0, int bottom = 100)
		{
			Rectangle TheFound = Rectangle.Empty;
			for (int y = top; y < bottom; y++)
			{
				for (int x = 0; x < bitmap.Width; x++)
				{
					if (match(bitmap.GetPixel(x, y)))
					{
						// Returns Rectangle.Empty when no pixel matches.
						TheFound = TheFound.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(TheFound, new Rectangle(x, y, 1, 1));
					}
				}
			}
			return TheFound;
		}
		private static Rectangle Ink(Bitmap bitmap, int top = 0, int bottom = 100)
		{
			// Dark pixels, meaning text against the white background.
			return Find(bitmap, AColor => AColor.GetBrightness() < 0.5f, top, bottom);
		}

		[Fact]
		public void DemoMarkupIsDrawnWithLargerBrownText()
		{
			Bitmap TheBitmap = Draw(new MarkupLabelTest().Label, new DemoLaucher().Controls["m_MarkupTextBox"].Text);
			// Reddish pixels in the top 20 rows must start above the dark ones there.
			Assert.True(Find(TheBitmap, AColor => AColor.R - AColor.G > 80, 0, 20).Top < Find(TheBitmap, AColor => AColor.R < 60, 0, 20).Top);
		}

		[Fact]
		public void ParagraphAlignPlacesEachLine()
		{
			GMarkupLabel TheLabel = NewLabel(210);
			float[] TheShares = { 0, 0.5f, 1 };
			for (int i = 0; i < TheShares.Length; i++)
			{
				// Casting 0, 1 and 2 gives Left, Center and Right. With share 0.5, the ink's left
				// edge must be (210 - width) / 2, within 3 pixels.
				TheLabel.ParagraphAlign = (ParagraphAlign)i;
				Rectangle TheInk = Ink(Draw(TheLabel, "WW WW"));
				Assert.InRange(TheInk.Left - (210 - TheInk.Width) * TheShares[i], -3, 3);
			}
			TheLabel.ParagraphAlign = ParagraphAlign.Justify;
			Bitmap TheBitmap = Draw(TheLabel, "WW WW WW WW WW WW WW WW WW WW");
			Rectangle TheAll = Ink(TheBitmap);
			// The first justified line reaches the right edge, while the unstretched last line
			// ends before mid-width.
			Assert.InRange(Ink(TheBitmap, TheAll.Top, TheAll.Top + 2).Right, 207, 210);
			Assert.True(Ink(TheBitmap, TheAll.Bottom - 2).Right < 105);
		}

		[Fact]
		public void WordsWrapOnlyAtWhitespace()
		{
			GMarkupLabel TheLabel = NewLabel(60);
			// With no whitespace between the plain and bold parts, they are not split across
			// lines, so the ink height stays the same.
			Assert.Equal(Ink(Draw(TheLabel, "WWWW")).Height, Ink(Draw(TheLabel, "WWWW<b>WWWW</b>")).Height);
			// A newline and tab between words lay out the same as a single space.
			Assert.Equal(Ink(Draw(TheLabel, "W W")), Ink(Draw(TheLabel, "W \n\t W")));
		}

		[Fact]
		public void MalformedMarkupIsShownAsPlainTextAndEmptyTextDrawsNothing()
		{
			GMarkupLabel TheLabel = NewLabel(200);
			Assert.True(Ink(Draw(TheLabel, "<b>open")).Width > Ink(Draw(TheLabel, "open")).Width);
			// This culture uses a comma decimal, yet "8.5" must still parse. The bad size "x"
			// falls back to the wider raw-text rendering.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Assert.True(Ink(Draw(TheLabel, "<font size='x'/>")).Width > Ink(Draw(TheLabel, "<font size='8.5'>open</font>")).Width);
			Assert.Equal(Rectangle.Empty, Ink(Draw(TheLabel, "")));
		}

		[Fact]
		public void ShadowIsDrawnBesideTheTextInItsColorAndBlurredIsSpreadAndLighter()
		{
			GMarkupLabel TheLabel = NewLabel(200);
			Bitmap TheBitmap = Draw(TheLabel, "<shadow color='red'>W</shadow>");
			// The shadow extends past the right edge of the text ink.
			Assert.True(Find(TheBitmap, AColor => AColor.R - AColor.G > 150).Right > Ink(TheBitmap).Right);
			Bitmap TheSolid = Draw(TheLabel, "<shadow><font color='white'>W</font></shadow>");
			Bitmap TheBlurred = Draw(TheLabel, "<shadow style='blurred'><font color='white'>W</font></shadow>");
			// The blurred shadow spreads wider in faint pixels, but covers less width in dark
			// ones.
			Assert.True(Find(TheBlurred, AColor => AColor.R < 250).Width > Find(TheSolid, AColor => AColor.R < 250).Width);
			Assert.True(Find(TheSolid, AColor => AColor.R < 150).Width > Find(TheBlurred, AColor => AColor.R < 150).Width);
		}

		[Fact]
		public void HoverAndClickActOnAnchorOnly()
		{
			ClickLabel TheLabel = NewLabel(200);
			// Blue pixels locate the link text.
			Rectangle TheLink = Find(Draw(TheLabel, "Go <a href='sample href'>anchor support</a>"), AColor => AColor.B - AColor.R > 150);
			GAnchorClickEventData TheData = (GAnchorClickEventData)TheLabel.ClickAt(TheLink.X + 2, TheLink.Y + 4).Data;
			Assert.Equal(Cursors.Hand, TheLabel.Cursor);
			Assert.True(Find(Draw(TheLabel, TheLabel.Text), AColor => AColor.B - AColor.R > 150, TheLink.Bottom - 2).Width > TheLink.Width / 2);
			Assert.Equal("anchor support", TheData.Text);
			Assert.Equal("sample href", TheData.Href);
			// Fifteen pixels left of the link lands outside the anchor, so no event is raised.
			Assert.Null(TheLabel.ClickAt(TheLink.X - 15, TheLink.Y + 4));
			Assert.Equal(Cursors.Default, TheLabel.Cursor);
		}
	}
}
