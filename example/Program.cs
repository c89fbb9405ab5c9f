/*
 * Builds one window that shows the library's controls: a captioned header panel holding a button,
 * a flat text box, a flat up-down edit and two combo boxes, and below it a column-resizing panel
 * holding a stretched text box and a right-anchored button. Each container gets its children
 * before it is put on the form, and Application.Run blocks until the form is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvibex.Controls;

namespace Garvibex.Example
{
	/// <summary>
	/// One form with every control of the library on it.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// The same four-side value serves both as the Edges of the flat controls and as an
			// Anchor.
			AnchorStyles allSides = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			Form form = new Form { Text = "Garvibex.Controls", ClientSize = new Size(440, 330) };

			// Anchored left, right and top, so the header widens with the form but keeps its
			// height.
			AuHeaderPanel header = new AuHeaderPanel { Bounds = new Rectangle(10, 10, 420, 120), Caption = "AuHeaderPanel", CaptionHeight = 24, Margin = 6, UseGradient = true, Edges = allSides, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
			// Child bounds are relative to the header, and y 34 sits below the 24-pixel caption.
			header.Controls.Add(new AuButton { Text = "AuButton", Bounds = new Rectangle(10, 34, 100, 24) });
			header.Controls.Add(new AuFlatTextBox { Text = "AuFlatTextBox", Bounds = new Rectangle(120, 36, 130, 20), Edges = allSides });
			header.Controls.Add(new AuFlatUpDownEdit { Bounds = new Rectangle(260, 36, 80, 20), Edges = allSides });

			AuCustomComboBox list = new AuCustomComboBox { Bounds = new Rectangle(10, 70, 150, 21), DropDownStyle = ComboBoxStyle.DropDownList };
			list.Items.AddRange(new object[] { "First", "Second", "Third" });
			list.SelectedIndex = 0;
			// DropDown has an editable text box, so the Text shows even though it matches no item.
			AuCustomComboBox edit = new AuCustomComboBox { Bounds = new Rectangle(170, 70, 150, 21), DropDownStyle = ComboBoxStyle.DropDown, Text = "Editable" };
			edit.Items.AddRange(new object[] { "One", "Two", "Three" });
			header.Controls.Add(list);
			header.Controls.Add(edit);

			AuResizePanel columns = new AuResizePanel { Bounds = new Rectangle(10, 140, 420, 180), ColumnCount = 2, BorderStyle = BorderStyle.FixedSingle, Anchor = allSides };
			TextBox left = new TextBox { Text = "Column 0, stretched", Bounds = new Rectangle(10, 10, 190, 20), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
			Button right = new Button { Text = "Column 1", Bounds = new Rectangle(310, 10, 100, 24), Anchor = AnchorStyles.Right | AnchorStyles.Top };
			columns.Controls.Add(left);
			columns.Controls.Add(right);
			// The column is passed as a string, and the child must already be in Controls, because
			// the panel ignores controls that are not its children.
			columns.SetColumn(left, "0");
			columns.SetColumn(right, "1");
			// Column resizing is switched on only after every child has its column.
			columns.ColumnResize = true;

			form.Controls.Add(header);
			form.Controls.Add(columns);
			Application.Run(form);
		}
	}
}
