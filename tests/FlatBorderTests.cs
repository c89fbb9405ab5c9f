/*
 * Tests the flat border drawing of AuFlatTextBox and AuFlatUpDownEdit by reading screen pixels,
 * and checks that BorderStyle takes no value but Fixed3D. Edges picks the sides drawn in
 * BorderColor, and sides left out show the white of the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static Garvibex.Controls.Tests.Screen;

namespace Garvibex.Controls.Tests
{
	public class FlatBorderTests
	{
		/// <summary>
		/// All four sides, for the up-down edit.
		/// </summary>
		const AnchorStyles AllEdges = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;

		[Fact]
		public void TextBoxDrawsEdgesHotFrameAndDisabledLook()
		{
			// Only the left and top sides are red, and blue is the hot frame.
			AuFlatTextBox box = new AuFlatTextBox { Location = new Point(20, 20), Width = 80, Text = "abc", BorderColor = Color.Red, HotTrackBorderColor = Color.Blue, Edges = AnchorStyles.Left | AnchorStyles.Top };
			using (Form form = Show(box))
			{
				// The first WM_NCPAINT covers the border until the next paint.
				box.Invalidate();
				Pump();
				// The left column and top row are red, while the right column and bottom row stay
				// white because Edges leaves them out.
				AssertColor(Color.Red, Pixel(box, 0, 10));
				AssertColor(Color.Red, Pixel(box, 40, 0));
				AssertColor(Color.White, Pixel(box, box.Width - 1, 10));
				AssertColor(Color.White, Pixel(box, 40, box.Height - 1));

				// Focus brings the hot frame, which also covers the right and bottom sides that
				// Edges leaves out.
				box.Focus();
				Pump();
				AssertColor(Color.Blue, Pixel(box, box.Width - 1, 10));
				AssertColor(Color.Blue, Pixel(box, 40, box.Height - 1));

				// Drawn disabled over the hot frame.
				box.Enabled = false;
				// Invalidate forces a repaint. Afterwards the left side is red and the right side
				// white again, which is the normal Edges look.
				box.Invalidate();
				Pump();
				AssertColor(Color.Red, Pixel(box, 0, 10));
				AssertColor(Color.White, Pixel(box, box.Width - 1, 10));
			}
		}

		[Fact]
		public void UpDownEditDrawsFlatBorder()
		{
			// Drawn only on WM_NCPAINT, so without hot tracking the border is the same whatever
			// has focus then.
			AuFlatUpDownEdit edit = new AuFlatUpDownEdit { Location = new Point(20, 20), Width = 80, BorderColor = Color.Lime, HotTrack = false, Edges = AllEdges };
			// With hot tracking off and all edges set, every side shows lime.
			using (Form form = Show(edit))
			{
				AssertColor(Color.Lime, Pixel(edit, 0, 10));
				AssertColor(Color.Lime, Pixel(edit, edit.Width - 1, 10));
				AssertColor(Color.Lime, Pixel(edit, 40, 0));
				AssertColor(Color.Lime, Pixel(edit, 40, edit.Height - 1));
			}
		}

		[Fact]
		public void BorderStyleAcceptsOnlyFixed3D()
		{
			AuFlatTextBox box = new AuFlatTextBox();
			AuFlatUpDownEdit edit = new AuFlatUpDownEdit();
			// Each rejected setter throws ArgumentException and the style stays Fixed3D.
			Assert.Throws<ArgumentException>(() => box.BorderStyle = BorderStyle.FixedSingle);
			Assert.Throws<ArgumentException>(() => edit.BorderStyle = BorderStyle.None);
			Assert.Equal(BorderStyle.Fixed3D, box.BorderStyle);
			Assert.Equal(BorderStyle.Fixed3D, edit.BorderStyle);
		}
	}
}
