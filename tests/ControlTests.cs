/*
 * Tests that look at real pixels through the Screen helpers: each test puts a control on a white
 * form with Show, reads screen colours with Pixel and pumps messages after every change, so the
 * repaint has finished before the check. One test checks property limits without showing any form.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static Garvibex.Controls.Tests.Screen;

namespace Garvibex.Controls.Tests
{
	public class ControlTests
	{
		[Fact]
		public void ButtonFillsGradientOrSolidAndClicks()
		{
			// Angle 0 runs the gradient from left to right, from red to blue. The limits of 220
			// and 35 allow for blending near the edges. Both focus colours are lime, so the
			// focused button is plain lime.
			AuButton button = new AuButton { Location = new Point(20, 20), Size = new Size(120, 30), GradientAngle = 0, BackColor = Color.Red, BackEndColor = Color.Blue, FocusedColor = Color.Lime, FocusedEndColor = Color.Lime };
			int clicks = 0;
			button.Click += delegate { clicks++; };
			using (Form form = Show(button))
			{
				Color left = Pixel(button, 2, 10), right = Pixel(button, 117, 10);
				Assert.True(left.R > 220 && left.B < 35, left.ToString());
				Assert.True(right.B > 220 && right.R < 35, right.ToString());

				// Without the gradient the whole button is BackColor, so even the right edge is
				// red.
				button.UseGradient = false;
				Pump();
				AssertColor(Color.Red, Pixel(button, 117, 10));

				// Focus moves here from the form's spare button.
				button.Focus();
				Pump();
				AssertColor(Color.Lime, Pixel(button, 60, 10));

				button.PerformClick();
				Assert.Equal(1, clicks);
			}
		}

		[Fact]
		public void GradientAngleIgnoresValuesOutside0To359()
		{
			// A value outside 0 to 359 leaves the old value in place, so 359 and 0 survive 360,
			// -1, 70000 and 400.
			AuButton button = new AuButton { GradientAngle = 359 };
			AuHeaderPanel panel = new AuHeaderPanel { GradientAngle = 0 };
			button.GradientAngle = 360;
			button.GradientAngle = -1;
			button.GradientAngle = 70000;
			panel.GradientAngle = 400;
			Assert.Equal(359, button.GradientAngle);
			Assert.Equal(0, panel.GradientAngle);
		}

		[Fact]
		public void ComboBoxDrawsArrowGlyphAndSelects()
		{
			// DropDownList has no edit child, so the combo draws the whole arrow box itself.
			AuCustomComboBox combo = new AuCustomComboBox { Location = new Point(20, 20), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
			combo.Items.AddRange(new object[] { "one", "two", "three" });
			int changes = 0;
			combo.SelectedIndexChanged += delegate { changes++; };
			using (Form form = Show(combo))
			{
				// The glyph is a filled triangle 7 pixels wide and 4 high, so the dark count falls
				// between 5 and 40.
				int[] enabled = ArrowGlyphPixels(combo);
				Assert.InRange(enabled[0], 5, 40);

				combo.SelectedIndex = 1;
				Assert.Equal(1, changes);

				// A disabled glyph is drawn in GrayText: no dark pixels, but a few that exactly
				// match GrayText.
				combo.Enabled = false;
				Pump();
				int[] disabled = ArrowGlyphPixels(combo);
				Assert.Equal(0, disabled[0]);
				Assert.InRange(disabled[1], 5, 40);
			}
		}

		/// <summary>
		/// Dark and GrayText pixels in the arrow box, 15 pixels wide and 2 in from the right.
		/// </summary>
		static int[] ArrowGlyphPixels(AuCustomComboBox combo)
		{
			// Slot 0 counts dark pixels and slot 1 counts exact GrayText pixels. Columns run from
			// Width-17 to Width-3 and skip the 2 border rows at the top and bottom.
			int[] counts = new int[2];
			for (int x = combo.Width - 17; x < combo.Width - 2; x++)
				for (int y = 2; y < combo.Height - 2; y++)
				{
					Color pixel = Pixel(combo, x, y);
					// The brightness test comes first, so each pixel is counted in at most one
					// slot.
					if (pixel.GetBrightness() < 0.2f)
						counts[0]++;
					else if (pixel.ToArgb() == SystemColors.GrayText.ToArgb())
						counts[1]++;
				}
			return counts;
		}

		[Fact]
		public void HeaderPanelFramesPanelOrCaption()
		{
			// The caption's start and end colours are both blue, so the gradient is plain blue and
			// can be checked pixel by pixel.
			AuHeaderPanel panel = new AuHeaderPanel { Location = new Point(20, 20), Size = new Size(200, 120), CaptionHeight = 24, UseGradient = true, CaptionColor = Color.Blue, CaptionEndColor = Color.Blue, EdgesColor = Color.Red, BackColor = Color.White, Edges = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom };
			using (Form form = Show(panel))
			{
				// The default target frames the whole panel: the outermost columns and rows are
				// red, while x 1 and 198 at y 12 fall just inside the frame, within the 24-pixel
				// caption.
				AssertColor(Color.Red, Pixel(panel, 0, 60));
				AssertColor(Color.Red, Pixel(panel, 199, 60));
				AssertColor(Color.Red, Pixel(panel, 100, 0));
				AssertColor(Color.Red, Pixel(panel, 100, 119));
				AssertColor(Color.Blue, Pixel(panel, 1, 12));
				AssertColor(Color.Blue, Pixel(panel, 198, 12));
				AssertColor(Color.White, Pixel(panel, 100, 60));

				// With the Caption target only the caption is framed, so its right edge and its
				// bottom row at y 23 are red, and the panel's outer edges below it stay white.
				panel.EdgesTarget = EdgesType.Caption;
				Pump();
				AssertColor(Color.Red, Pixel(panel, 199, 12));
				AssertColor(Color.Red, Pixel(panel, 100, 23));
				AssertColor(Color.Blue, Pixel(panel, 198, 12));
				AssertColor(Color.White, Pixel(panel, 0, 60));
				AssertColor(Color.White, Pixel(panel, 100, 119));
			}
		}

		[Fact]
		public void HeaderPanelCaptionHeightMinusOneFillsPanelAndZeroHidesCaption()
		{
			// This panel keeps its default CaptionHeight and has no edges, so blue at y 110 shows
			// that the caption fills the whole panel.
			AuHeaderPanel panel = new AuHeaderPanel { Location = new Point(20, 20), Size = new Size(200, 120), CaptionColor = Color.Blue, BackColor = Color.White, EdgesWidth = 0 };
			using (Form form = Show(panel))
			{
				AssertColor(Color.Blue, Pixel(panel, 100, 110));
				// A height of 0 removes the caption, so its top rows show the white BackColor.
				panel.CaptionHeight = 0;
				Pump();
				AssertColor(Color.White, Pixel(panel, 100, 5));
			}
		}
	}
}
