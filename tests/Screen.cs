using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garvibex.Controls.Tests
{
	/// <summary>
	/// Shows controls on a form and reads back what the screen shows of them.
	/// </summary>
	static class Screen
	{
		/// <summary>
		/// A white form with the controls on it, shown with the focus on a button of its own.
		/// </summary>
		public static Form Show(params Control[] controls)
		{
			Form form = new Form { BackColor = Color.White, ClientSize = new Size(420, 300) };
			form.Controls.AddRange(controls);
			Button spare = new Button { Location = new Point(20, 260) };
			form.Controls.Add(spare);
			form.Show();
			spare.Focus();
			Pump();
			return form;
		}

		public static void Pump()
		{
			for (int i = 0; i < 15; i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// The pixel at x, y of the whole control, border included.
		/// </summary>
		public static Color Pixel(Control control, int x, int y)
		{
			Point origin = control.Parent.PointToScreen(control.Location);
			using (Bitmap bitmap = new Bitmap(1, 1))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.CopyFromScreen(origin.X + x, origin.Y + y, 0, 0, new Size(1, 1));
				return bitmap.GetPixel(0, 0);
			}
		}

		public static void AssertColor(Color expected, Color actual)
		{
			Assert.Equal(expected.ToArgb(), actual.ToArgb());
		}
	}
}
