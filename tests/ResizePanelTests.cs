/*
 * Tests AuResizePanel. When ColumnResize is on, a width change scales the columns proportionally
 * and moves each child by its column and anchor. The tests also check how SetColumn clamps column
 * strings to ColumnCount and how GetColumn reads them back.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static Garvibex.Controls.Tests.Screen;

namespace Garvibex.Controls.Tests
{
	public class ResizePanelTests
	{
		[Fact]
		public void ColumnResizeKeepsGapsInsideProportionalColumns()
		{
			// A width of 200 with 2 columns gives columns 0 to 100 and 100 to 200.
			AuResizePanel panel = new AuResizePanel { Location = new Point(0, 0), Size = new Size(200, 100), ColumnCount = 2 };
			// This child is in the default column 0 and keeps its 10-pixel gaps. At width 400
			// column 0 spans 0 to 200, so it runs from 10 to 190, giving a width of 180.
			Control stretched = new TextBox { Bounds = new Rectangle(10, 10, 80, 20), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
			// This child is 10 pixels into column 1. When the column moves to 200 to 400, its left
			// edge becomes 210.
			Control leftAnchored = new Button { Bounds = new Rectangle(110, 10, 40, 20), Anchor = AnchorStyles.Left | AnchorStyles.Top };
			// This child ends 10 pixels before the end of column 1. Its right edge moves from 190
			// to 390, so its left edge becomes 350.
			Control rightAnchored = new Button { Bounds = new Rectangle(150, 40, 40, 20), Anchor = AnchorStyles.Right | AnchorStyles.Top };
			Control unplaced = new Button { Bounds = new Rectangle(20, 70, 40, 20), Anchor = AnchorStyles.Left | AnchorStyles.Top };
			panel.Controls.AddRange(new Control[] { stretched, leftAnchored, rightAnchored, unplaced });
			panel.SetColumn(leftAnchored, "1");
			panel.SetColumn(rightAnchored, "1");
			// "-3" clamps to -1, so this child is not moved and stays at 20.
			panel.SetColumn(unplaced, "-3");
			using (Form form = Show(panel))
			{
				panel.ColumnResize = true;
				panel.Width = 400;
				Pump();
				Assert.Equal(new Rectangle(10, 10, 180, 20), stretched.Bounds);
				Assert.Equal(210, leftAnchored.Left);
				Assert.Equal(new Rectangle(350, 40, 40, 20), rightAnchored.Bounds);
				Assert.Equal(20, unplaced.Left);

				// Left-anchored in column 0, which always starts at 0, so its left edge stays at
				// 30.
				Control late = new Button { Bounds = new Rectangle(30, 70, 40, 20), Anchor = AnchorStyles.Left | AnchorStyles.Top };
				panel.Controls.Add(late);
				panel.Controls.Remove(stretched);
				panel.Width = 200;
				Pump();
				// At width 200 the children go back to their first bounds: 100+10 gives 110, and
				// 200-10-40 gives 150.
				Assert.Equal(new Rectangle(110, 10, 40, 20), leftAnchored.Bounds);
				Assert.Equal(150, rightAnchored.Left);
				Assert.Equal(30, late.Left);
			}
		}

		[Fact]
		public void SetColumnClampsToColumnCountAndReadsEmptyAsZero()
		{
			// ColumnCount is held between 1 and 10.
			AuResizePanel panel = new AuResizePanel { ColumnCount = 12 };
			Assert.Equal(10, panel.ColumnCount);
			panel.ColumnCount = 0;
			Assert.Equal(1, panel.ColumnCount);

			panel.ColumnCount = 3;
			Control child = new Button();
			panel.Controls.Add(child);
			Assert.Equal("0", panel.GetColumn(child));
			// A column beyond the last one clamps to ColumnCount-1, which is 2 here. Any negative
			// value becomes -1, and an empty string reads back as 0.
			panel.SetColumn(child, "7");
			Assert.Equal("2", panel.GetColumn(child));
			panel.SetColumn(child, "-5");
			Assert.Equal("-1", panel.GetColumn(child));
			panel.SetColumn(child, "");
			Assert.Equal("0", panel.GetColumn(child));
			Control stranger = new Button();
			// A control that is not a child is ignored, so GetColumn returns null for it.
			panel.SetColumn(stranger, "1");
			Assert.Null(panel.GetColumn(stranger));
		}
	}
}
