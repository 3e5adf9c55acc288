using System;
using System.Drawing;

using GFramework.WinForm;
using GFrameworkTest;
using Xunit;

namespace GFramework.Tests
{
	public class GMarkupLabelTests
	{
		private static GMarkupLabel NewLabel(int width)
		{
			GMarkupLabel TheLabel = new GMarkupLabel();
			TheLabel.BackColor = Color.White;
			TheLabel.Size = new Size(width, 100);
			return TheLabel;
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
						TheFound = TheFound.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(TheFound, new Rectangle(x, y, 1, 1));
					}
				}
			}
			return TheFound;
		}
		private static Rectangle Ink(Bitmap bitmap, int top = 0, int bottom = 100)
		{
			return Find(bitmap, AColor => AColor.GetBrightness() < 0.5f, top, bottom);
		}

		[Fact]
		public void DemoMarkupIsDrawnStyledAndWrapped()
		{
			using (DemoLaucher TheLauncher = new DemoLaucher())
			using (MarkupLabelTest TheTest = new MarkupLabelTest())
			{
				Bitmap TheBitmap = Draw(TheTest.Label, TheLauncher.Controls["m_MarkupTextBox"].Text);
				Rectangle TheBrown = Find(TheBitmap, AColor => AColor.R > 120 && AColor.G < 80 && AColor.B < 80, 0, 20);
				Rectangle TheBlack = Find(TheBitmap, AColor => AColor.GetBrightness() < 0.2f, 0, 20);
				Assert.True(TheBrown.Top < TheBlack.Top);
				Assert.True(Ink(TheBitmap, 0, TheBitmap.Height).Bottom > 3 * TheBrown.Height);
			}
		}

		[Fact]
		public void ParagraphAlignPlacesEachLine()
		{
			GMarkupLabel TheLabel = NewLabel(210);
			float[] TheShares = { 0, 0.5f, 1 };
			for (int i = 0; i < TheShares.Length; i++)
			{
				TheLabel.ParagraphAlign = (ParagraphAlign)i;
				Rectangle TheInk = Ink(Draw(TheLabel, "WW WW"));
				Assert.InRange(TheInk.Left - (210 - TheInk.Width) * TheShares[i], -3, 3);
			}
			string TheText = "WW WW WW WW WW WW WW WW WW WW WW WW WW WW";
			TheLabel.ParagraphAlign = ParagraphAlign.Left;
			Bitmap TheLeft = Draw(TheLabel, TheText);
			TheLabel.ParagraphAlign = ParagraphAlign.Justify;
			Bitmap TheJustified = Draw(TheLabel, TheText);
			Rectangle TheAll = Ink(TheJustified);
			Assert.InRange(Ink(TheJustified, TheAll.Top, TheAll.Top + 2).Right, 207, 210);
			Assert.Equal(Ink(TheLeft, TheAll.Bottom - 2), Ink(TheJustified, TheAll.Bottom - 2));
		}

		[Fact]
		public void WordsWrapOnlyAtWhitespace()
		{
			GMarkupLabel TheLabel = NewLabel(60);
			Rectangle TheLine = Ink(Draw(TheLabel, "WWWW"));
			Assert.True(Ink(Draw(TheLabel, "WWWW WWWW")).Height > 2 * TheLine.Height);
			Assert.Equal(TheLine.Height, Ink(Draw(TheLabel, "WWWW<b>WWWW</b>")).Height);
			Assert.Equal(Ink(Draw(TheLabel, "W W")), Ink(Draw(TheLabel, "W \n\t W")));
		}

		[Fact]
		public void MalformedMarkupIsShownAsPlainTextAndEmptyTextDrawsNothing()
		{
			GMarkupLabel TheLabel = NewLabel(200);
			Assert.True(Ink(Draw(TheLabel, "<b>open")).Width > Ink(Draw(TheLabel, "open")).Width);
			Assert.Equal(Rectangle.Empty, Ink(Draw(TheLabel, "")));
		}

		[Fact]
		public void ShadowIsDrawnBesideTheTextInItsColor()
		{
			Bitmap TheBitmap = Draw(NewLabel(200), "<shadow color='red'>W</shadow>");
			Assert.True(Find(TheBitmap, AColor => AColor.R > 200 && AColor.G < 60).Right > Ink(TheBitmap).Right);
		}

		[Fact]
		public void BlurredShadowIsSpreadAndLighterThanSolid()
		{
			GMarkupLabel TheLabel = NewLabel(200);
			Bitmap TheSolid = Draw(TheLabel, "<shadow><font color='white'>W</font></shadow>");
			Bitmap TheBlurred = Draw(TheLabel, "<shadow style='blurred'><font color='white'>W</font></shadow>");
			Assert.True(Find(TheBlurred, AColor => AColor.R < 250).Width > Find(TheSolid, AColor => AColor.R < 250).Width);
			Assert.Equal(Rectangle.Empty, Find(TheBlurred, AColor => AColor.R < 150));
			Assert.NotEqual(Rectangle.Empty, Find(TheSolid, AColor => AColor.R < 150));
		}
	}
}
