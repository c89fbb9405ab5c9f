using System;
using System.Drawing;
using System.Windows.Forms;
using Garvibex.General;

namespace Garvibex.Controls
{
	public partial class AuCustomComboBox
	{
		#region Arrow Glyph
		private void DrawArrowGlyph(Graphics g,bool disable)
		{
			int left,top,width,height;
			this.CalculateArrowBoxCoordinates(out left,out top,out width,out height);

			// A small triangle pointing down, centred in the arrow box.
			int x=left+width/2;
			int y=top+height/2;
			Point[] arrow=new Point[]{new Point(x-3,y-2),new Point(x+4,y-2),new Point(x,y+2)};

			using(Brush brush=new SolidBrush(disable?SystemColors.GrayText:SystemColors.ControlText))
			{
				g.FillPolygon(brush,arrow);
			}
		}
		#endregion

		#region Edit Control Hook
		/// <summary>
		/// Subclasses the edit child of a DropDown combo box, so that the combo's border and arrow
		/// follow the mouse and focus of the edit, and the mouse hook runs while the edit has focus.
		/// </summary>
		private class EditCtrlHook : NativeWindow
		{
			private AuCustomComboBox owner;

			public EditCtrlHook(AuCustomComboBox owner)
			{
				this.owner=owner;
			}

			protected override void WndProc(ref Message m)
			{
				base.WndProc(ref m);

				switch(m.Msg)
				{
					case (int)WindowMessage.WM_MOUSEMOVE:
						DrawingUtils.RequestMouseLeaveMessage(m.HWnd);
						if(owner.HotTrack&&!owner.highlighted)
							this.DrawBorder(true);
						break;
					case (int)WindowMessage.MOUSELEAVE:
						if(!owner.ContainsFocus)
							this.DrawBorder(false);
						break;
					case (int)WindowMessage.WM_SETFOCUS:
						owner.StartHook();
						if(owner.HotTrack)
							this.DrawBorder(true);
						break;
					case (int)WindowMessage.WM_KILLFOCUS:
						owner.EndHook();
						this.DrawBorder(false);
						break;
					case (int)WindowMessage.WM_PAINT:
						if(owner.forceUpdate)
						{
							owner.forceUpdate=false;
							owner.ForceUpdate();
						}
						break;
				}
			}

			/// <summary>
			/// Hot-track border with the pressed arrow, or the normal border and arrow.
			/// </summary>
			private void DrawBorder(bool hot)
			{
				using(Graphics g=owner.CreateGraphics())
				{
					if(hot)
					{
						owner.DrawComboBoxBorder(g,owner.m_HotTrackColor,true);
						owner.DrawComboBoxArrowSelected(g,false);
					}
					else
					{
						owner.DrawComboBoxBorder(g,owner.m_BorderColor,false);
						owner.DrawComboBoxArrowNormal(g,false);
					}
				}
			}
		}
		#endregion
	}
}
