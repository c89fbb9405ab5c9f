/*
 * Owner-draws a combo box by painting its background, a border, the edit area and a drop-down
 * arrow box itself. Painting happens in OnPaint and again after every WM_PAINT, through
 * ForcePaint, directly on the window. Mouse enter/leave and focus changes draw the border and
 * arrow at once with CreateGraphics instead of invalidating. The arrow box geometry always comes
 * from CalculateArrowBoxCoordinates, and the border color chosen last is recorded in highlighted.
 * In DropDown style OnPaint does nothing after the base call, and the edit child is subclassed
 * with EditCtrlHook once the handle exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Garvibex.General;
using Garvibex.Win32;

namespace Garvibex.Controls
{
	[ToolboxItem(false)]
	public partial class AuCustomComboBox : ComboBox
	{

		#region Constructor
		public AuCustomComboBox()
		{
            // OwnerDrawFixed makes list items go through OnDrawItem. UserPaint makes OnPaint run
            // at all, and Opaque skips the background erase because every paint fills its own
            // areas.
            DrawMode = DrawMode.OwnerDrawFixed;
            SetStyle(ControlStyles.AllPaintingInWmPaint |
                ControlStyles.UserPaint |
                ControlStyles.Opaque |
                ControlStyles.DoubleBuffer,
                true);
		}
		#endregion
		#region Attributes
		/// <summary>
		/// Width of the arrow box. The erase strip in front of the box is VerticalScrollBarWidth
		/// minus this value.
		/// </summary>
		public const int ARROW_WIDTH = 15;
		private IntPtr mouseHookHandle = IntPtr.Zero;
		private GCHandle mouseProcHandle;
		private EditCtrlHook editHook=null;
		#endregion

		#region Internal Members
		/// <summary>
		/// Set by DrawComboBoxArrowSelected when it draws while the list is dropped down.
		/// </summary>
		internal bool forceUpdate=false;
		/// <summary>
		/// True when the last border was drawn with the hot-track color. The check compares colors,
		/// so it is also true if BorderColor equals HotTrackBorderColor.
		/// </summary>
		internal bool highlighted=false;
		#endregion
		#region Back fields
		protected bool m_HotTrack=true;
		protected Color m_ButtonColor=SystemColors.Control;
		protected Color m_ButtonPressedColor=Color.FromArgb(182,187,200);
		protected Color m_BorderColor;
		protected Color m_HotTrackColor;
        /// <summary>
        /// Sides passed to DrawingUtils.DrawEdges when the full rectangle is not drawn.
        /// </summary>
        protected AnchorStyles m_Edges;
		protected Color m_SelectionColor=SystemColors.Highlight;
		#endregion
		#region Overrides
		/// <summary>
		/// Order matters: the background is painted first, then the inset edit area, then the
		/// border and arrow on top. When focus is inside, only the border is redrawn here. The
		/// arrow is drawn in its pressed look by DrawComboBoxItemEx through the editSel path.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
			if(this.DropDownStyle==ComboBoxStyle.DropDown)
				return;
				
			if(!this.Enabled)
			{
				this.DrawDisableState();
				return;
			}
			PaintComboBoxBackground(pe.Graphics,this.BackColor);

			Rectangle rect=this.ClientRectangle;
			DrawComboBoxItemEx(pe.Graphics,rect,this.SelectedIndex,false,true);
			
			if(!this.ContainsFocus)
			{
				DrawComboBoxBorder(pe.Graphics,this.m_BorderColor,false);
				DrawComboBoxArrowNormal(pe.Graphics,true);
			}
			else
			{
				if(this.HotTrack)
					DrawComboBoxBorder(pe.Graphics,this.m_HotTrackColor,true);
				else
					DrawComboBoxBorder(pe.Graphics,this.m_BorderColor,false);
				
			}
			
		
		}
        private bool fireOnSelectedIndexChanged = true;
		/// <summary>
		/// Subclassing needs a real window handle, so it is done here rather than in the
		/// constructor.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if(this.DropDownStyle==ComboBoxStyle.DropDown)
			{
				//Get the edit control.
				IntPtr textCtrl = WindowsAPI.GetDlgItem(this.Handle,0x3e9);
				//Subclass the edit control.
				this.editHook = new EditCtrlHook(this);
				this.editHook.AssignHandle(textCtrl);
			}
		}
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			
			Graphics g=e.Graphics;
			Rectangle rect=e.Bounds;
					
			// The edit portion arrives with the ComboBoxEdit flag; list rows do not have it.
			bool selected=(e.State & DrawItemState.Selected)>0;
			bool editSel=(e.State & DrawItemState.ComboBoxEdit)>0;
				
			// Index -1 means there is no item to draw, for example when the list is empty, so
			// nothing is painted.
			if(e.Index!=-1)
				DrawComboBoxItem(g,rect,e.Index,selected,editSel);
		}
		protected override void WndProc(ref Message m)
		{
			// Captured before base.WndProc so the control's drawing goes on top of whatever the
			// default WM_PAINT handling produced.
			bool forcingPaint=false;

			if(m.Msg==(int)WindowMessage.WM_PAINT)
				forcingPaint=true;
			
			base.WndProc (ref m);
			
			if(forcingPaint)
				this.ForcePaint(ref m);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			
			using(Graphics g=this.CreateGraphics())
			{
				if(this.HotTrack)
				{
						DrawComboBoxBorder(g,this.m_HotTrackColor,true);
						this.DrawComboBoxArrowSelected(g,false);
				}
			}
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			// A control that still holds focus keeps its hot-track look after the pointer leaves.
			if(!this.ContainsFocus)
			{	
				using(Graphics g=this.CreateGraphics())
				{
					DrawComboBoxBorder(g,this.m_BorderColor,false);
					this.DrawComboBoxArrowNormal(g,false);
				}
			}
		}
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			using(Graphics g=this.CreateGraphics())
			{
				DrawComboBoxBorder(g,this.m_BorderColor,false);
				DrawComboBoxArrowNormal(g,false);
			}
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			Graphics g=this.CreateGraphics();

			
			if(this.HotTrack)
			{
				DrawComboBoxBorder(g,this.m_HotTrackColor,true);
				this.DrawComboBoxArrowSelected(g,false);
			}
			
			g.Dispose();
		}
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Suppressing the base call also suppresses the SelectedIndexChanged event. The flag
			// is reset to true on every call, so setting it to false skips exactly one
			// notification.
			if(fireOnSelectedIndexChanged)
			{
                base.OnSelectedIndexChanged(e);
			}
			fireOnSelectedIndexChanged=true;
		}
		#endregion
		#region Properties
		[Category("Border")]
		public bool HotTrack
		{
			get 
			{
				return this.m_HotTrack;
			}
			set 
			{
				this.m_HotTrack = value;

				this.Invalidate();
			}
		}
		
		[Category("Border")]
		public Color BorderColor
		{
			get 
			{
				return m_BorderColor;
			}
			set 
			{
				m_BorderColor = value;

				this.Invalidate();
			}
		}
		[Category("Border")]
		public Color HotTrackBorderColor
		{
			get 
			{
				return m_HotTrackColor;
			}
			set 
			{
				m_HotTrackColor = value;

				this.Invalidate();
			}
		}
		
		[Category("Border")]
		public AnchorStyles Edges
		{
			get 
			{
				return m_Edges;
			}
			set 
			{
				this.m_Edges = value;

				this.Invalidate();
			}
		}
		#endregion

		#region Public Methods
		public void SetFontHeight(int newHeight)
		{
			this.FontHeight=newHeight;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Starts one pixel up and left, and stops a scroll-bar width short of the right edge, so
		/// the arrow box area is left for the arrow routines.
		/// </summary>
		private void PaintComboBoxBackground(Graphics g,Color backColor)
		{
			
			using(Brush brush=new SolidBrush(backColor))
				g.FillRectangle(brush,new Rectangle(this.ClientRectangle.Left-1,this.ClientRectangle.Top-1,this.ClientRectangle.Width-SystemInformation.VerticalScrollBarWidth,this.ClientRectangle.Height-2));
		}
		internal void DrawComboBoxBorder(Graphics g,Color color,bool DrawFullRect)
		{
			if(color.Equals(this.m_HotTrackColor))
				highlighted=true;
			else
				highlighted=false;
			
			using(Pen borderPen=new Pen(color,1))
			{
				// Pixels outside the drawn edges use the parent's color, so they blend with the
				// container. The control's own color is used when there is no parent.
				Color backColor=(this.Parent!=null)?this.Parent.BackColor:this.BackColor;
			
				using(Pen backPen=new Pen(this.BackColor))
				using(Pen edgePen=new Pen(backColor))
				{
					if(DrawFullRect)
					{
						g.DrawRectangle(borderPen,this.ClientRectangle.Left,this.ClientRectangle.Top,this.ClientRectangle.Width-1,this.ClientRectangle.Height-1);
					}
					else
					{
						Garvibex.General.DrawingUtils.DrawEdges(g,m_Edges,this.ClientRectangle,borderPen,edgePen);
					}

					// Repaints the inner ring in BackColor, stopping GetButtonWidth pixels short
					// of the right edge so the arrow box is not overdrawn.
					g.DrawRectangle(backPen,this.ClientRectangle.Left+1,this.ClientRectangle.Top+1,this.ClientRectangle.Width-this.GetButtonWidth()-2,this.ClientRectangle.Height-3);
				}
			}
		}
		
		internal void DrawComboBoxArrowNormal(Graphics g, bool disable)
		{
			int left,top,width,height;
			this.CalculateArrowBoxCoordinates(out left,out top,out width,out height);
			
			Brush buttonBrush=new SolidBrush(m_ButtonColor);
			
			if(this.Enabled)
			{
				// For example, a 17-pixel scroll bar gives erasewidth 2, so the strip starts at
				// left-2 and spans 17 pixels, ending at the arrow box's right edge.
				int erasewidth=SystemInformation.VerticalScrollBarWidth-ARROW_WIDTH;
				using(Brush brush=new SolidBrush(this.BackColor))
					g.FillRectangle(brush,new Rectangle(left-erasewidth,top,SystemInformation.VerticalScrollBarWidth,height));
			}
			
			// When not disabled, the selected routine first clears the box to BackColor, then the
			// button color is filled over it. Disabled fills a box one pixel larger on every side.
			if(!disable)
			{
				this.DrawComboBoxArrowSelected(g,true);
				g.FillRectangle(buttonBrush,left,top,width,height);
			}
			else
			{			
				g.FillRectangle(buttonBrush,left-1,top-1,width+2,height+2);			
			}
			buttonBrush.Dispose();
			this.DrawArrowGlyph(g,disable);
		}
		internal void DrawComboBoxArrowSelected(Graphics g,bool erase)
		{
			int left,top,width,height;
			this.CalculateArrowBoxCoordinates(out left,out top,out width,out height);
			
			if(this.Enabled)
			{
				int erasewidth=SystemInformation.VerticalScrollBarWidth-ARROW_WIDTH;
				using(Brush brush=new SolidBrush(this.BackColor))
					g.FillRectangle(brush,new Rectangle(left-erasewidth,top,SystemInformation.VerticalScrollBarWidth,height));
			}
			
			if(!erase)
			{
				// While the list is open, drawing goes to a new Graphics from CreateGraphics
				// rather than g. The method returns early, so the final glyph call on g is
				// skipped.
				if(this.DroppedDown)
				{
					using(Graphics gr=this.CreateGraphics())
					using(Brush pressedBrush=new SolidBrush(this.m_ButtonPressedColor))
					using(Pen hotPen=new Pen(this.m_HotTrackColor,1))
					{					
						gr.FillRectangle(pressedBrush,left-1,top-1,width+2,height+2);
						gr.DrawRectangle(hotPen,left-1,top-1,width+2,height+3);
						this.DrawArrowGlyph(gr,false);
					}
					forceUpdate=true;
					return;
				}
				
				using(Brush pressedBrush=new SolidBrush(this.m_ButtonPressedColor))
				using(Pen hotPen=new Pen(this.m_HotTrackColor,1))
				{
					g.FillRectangle(pressedBrush,left-1,top-1,width+2,height+2);
					g.DrawRectangle(hotPen,left-1,top-2,width+2,height+3);
				}

			}
			else
			{
				using(Brush brush=new SolidBrush(this.BackColor))
					g.FillRectangle(brush,left-1,top-1,width+2,height+2);			
			}
			this.DrawArrowGlyph(g,false);
		}
		/// <summary>
		/// For example, a 100x21 client gives width 15, left 100-15-2 = 83, top 2 and height 17.
		/// </summary>
		private void CalculateArrowBoxCoordinates(out int left,out int top,out int width,out int height)
		{
			
			Rectangle rect=this.ClientRectangle;

			width=ARROW_WIDTH;
			left=rect.Right-width-2;
			top=rect.Top+2;
			height=rect.Height-4;
		}
		private int GetButtonWidth()
		{
			return 18;
		}
		private void ForcePaint(ref Message m)
		{
			// Graphics.FromHwnd draws straight on the window after default painting. In the
			// disabled path it is disposed first, because DrawDisableState creates its own
			// Graphics.
			Graphics g=Graphics.FromHwnd(this.Handle);

			if(!this.Enabled)
			{
				g.Dispose();
				this.DrawDisableState();
				return;
			}
			Rectangle rect=this.ClientRectangle;
			
			
			this.DrawComboBoxItemEx(g,rect,this.SelectedIndex,false,true);
			
			// Unlike OnPaint, the arrow is passed disable=false here, so an unfocused box goes
			// through the selected-then-button-color fill.
			if(!this.ContainsFocus)
			{
				DrawComboBoxBorder(g,this.m_BorderColor,false);
				DrawComboBoxArrowNormal(g,false);
			}
			else
			{
				if(this.m_HotTrack)
					DrawComboBoxBorder(g,this.m_HotTrackColor,true);
				else
					DrawComboBoxBorder(g,this.m_BorderColor,false);
			}
			g.Dispose();
		}
		internal void ForceUpdate()
		{
			using(Graphics g=this.CreateGraphics())
			{
				if(this.ContainsFocus)
					this.DrawComboBoxArrowSelected(g,false);
			}
		}


		private void StartHook()
		{

			WindowsAPI.HookProc mouseProcDelegate = new WindowsAPI.HookProc(MouseHook);
			this.mouseProcHandle = GCHandle.Alloc(mouseProcDelegate);
			this.mouseHookHandle = WindowsAPI.SetWindowsHookEx(WindowsAPI.WH_MOUSE,mouseProcDelegate,IntPtr.Zero, WindowsAPI.GetCurrentThreadId());


			if(this.mouseHookHandle == IntPtr.Zero) throw new System.Security.SecurityException();
		}

		private void EndHook()
		{
			WindowsAPI.UnhookWindowsHookEx(mouseHookHandle);
			mouseProcHandle.Free();
			this.mouseHookHandle=IntPtr.Zero;
		}

		private IntPtr MouseHook(int code,IntPtr wparam,IntPtr lparam)
		{
			MOUSEHOOKSTRUCT hookStruct=(MOUSEHOOKSTRUCT)Marshal.PtrToStructure(lparam,typeof(MOUSEHOOKSTRUCT));

			if((hookStruct.hwnd != this.Handle)&&(!this.DroppedDown)&&(
						(wparam == (IntPtr)WindowsAPI.WM_LBUTTONDOWN)||
						(wparam == (IntPtr)WindowsAPI.WM_RBUTTONDOWN)||
						(wparam == (IntPtr)WindowsAPI.WM_NCLBUTTONDOWN)))
			{
				WindowsAPI.SetFocus(IntPtr.Zero);
			}
			else if((hookStruct.hwnd != this.Handle)&&(!this.DroppedDown)&&(
				(wparam == (IntPtr)WindowsAPI.WM_LBUTTONUP)||
				(wparam == (IntPtr)WindowsAPI.WM_RBUTTONUP)||
				(wparam == (IntPtr)WindowsAPI.WM_NCLBUTTONUP)))
			{
				WindowsAPI.SetFocus(IntPtr.Zero);
			}
			return WindowsAPI.CallNextHookEx(mouseHookHandle,code,wparam,lparam);

		}
		#endregion

		#region Virtual Methods
		protected virtual void DrawDisableState()
		{
			Graphics g=this.CreateGraphics();
			
			this.PaintComboBoxBackground(g,BackColor);
			this.DrawComboBoxBorder(g,this.m_BorderColor,false);
			this.DrawComboBoxArrowNormal(g,true);
			g.Dispose();
		}
		protected virtual void DrawComboBoxItem(Graphics g, Rectangle bounds,int Index,bool selected,bool editSel)
		{
			using(Brush brush=new SolidBrush(this.BackColor))
				g.FillRectangle(brush,bounds.Left,bounds.Top,bounds.Width,bounds.Height);
			// A selected list row gets the selection fill and a hot-track outline, and nothing
			// more is drawn for it.
			if(selected&&!editSel)
			{
				Pen pen=new Pen(this.m_HotTrackColor);
				Brush sebrush=new SolidBrush(this.m_SelectionColor);
				g.FillRectangle(sebrush,bounds.Left,bounds.Top,bounds.Width,bounds.Height);
				g.DrawRectangle(pen,bounds.Left,bounds.Top,bounds.Width-1,bounds.Height-1);
				pen.Dispose();
				sebrush.Dispose();
				return;
			}
			
			using(Brush brush=new SolidBrush(this.BackColor))
				g.FillRectangle(brush,bounds.Left,bounds.Top,bounds.Width,bounds.Height);
			
			// When the edit portion is drawn while focus is inside, the arrow box is also redrawn
			// in its pressed look.
			if(editSel&&this.ContainsFocus)
			{
				DrawComboBoxArrowSelected(g,false);
			}
		}
		protected virtual void DrawComboBoxItemEx(Graphics g, Rectangle bounds,int Index,bool selected,bool editSel)
		{
			
			// Shrinks the area by 3 on every side so the border and arrow box stay visible. For
			// example, 100x21 at the origin becomes 94x15 at (3,3).
			bounds.Inflate(-3,-3);
	
			using(Brush brush=new SolidBrush(this.BackColor))
			{
				g.FillRectangle(brush,bounds.Left,bounds.Top,bounds.Width,bounds.Height);
			}
			
			if(selected&&!editSel)
			{
				
				Pen pen=new Pen(this.m_HotTrackColor);
				Brush sebrush=new SolidBrush(this.m_SelectionColor);
				
				g.FillRectangle(sebrush,bounds.Left,bounds.Top,bounds.Width,bounds.Height);
				g.DrawRectangle(pen,bounds.Left,bounds.Top,bounds.Width-1,bounds.Height-1);
				
				pen.Dispose();
				sebrush.Dispose();
				return;
			}
			
			using(Brush brush=new SolidBrush(this.BackColor))
				g.FillRectangle(brush,bounds.Left,bounds.Top,bounds.Width,bounds.Height);
			
			if(editSel&&this.ContainsFocus)
			{
				DrawComboBoxArrowSelected(g,false);
			}
		}
		
		#endregion
	}
}
