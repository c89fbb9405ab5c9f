/*
 * Draws a button as a rectangle filled with a two-color linear gradient, or a solid color, plus a
 * one-pixel black outline and centered text. The start and end colors come from one of three
 * pairs: focused, pointer-over, or normal. Focus, keyboard Enter/Leave and mouse enter/leave all
 * update the shared MouseIn flag and call Invalidate, so Paint runs again with the new pair. Each
 * color and angle setter also invalidates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Garvibex.Controls
{
	/// <summary>
	/// Button drawn with a gradient background.
	/// </summary>
	public class AuButton : Button
	{
		/// <summary>
		/// The designer container; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool m_UseGradient=true;
		private int m_Angle=90;
		private Color focusedSColor;
		private Color focusedEColor;
		private Color SColor;
		private Color EColor;
		private Color highlightSColor;
		private Color highlightEColor;
		/// <summary>
		/// Set by both mouse enter/leave and keyboard Enter/Leave, because InitializeComponent
		/// routes both to the same two handlers.
		/// </summary>
		private bool MouseIn;

		public AuButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			SColor=Color.FromArgb(230,234,238);
			EColor=Color.FromArgb(155,171,187);
			
			focusedSColor=Color.FromArgb(155,171,187);
			focusedEColor=Color.FromArgb(104,123,157);
			
			highlightSColor=Color.FromArgb(230,234,238);
			highlightEColor=Color.FromArgb(104,123,157);

			// Runs after InitializeComponent, so this 60x18 size replaces the designer's 408x150.
			this.Size=new Size(60,18);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(155)), ((System.Byte)(171)), ((System.Byte)(187)));
			this.Name = "AuButton";
			this.Size = new System.Drawing.Size(408, 150);
			this.Resize += new System.EventHandler(this.AuButton_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.AuButton_Paint);
			this.MouseEnter += new System.EventHandler(this.AuButton_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.AuButton_MouseLeave);
			this.Enter += new System.EventHandler(this.AuButton_MouseEnter);
			this.Leave += new System.EventHandler(this.AuButton_MouseLeave);
		}
		#endregion

		
		/// <summary>
		/// Picks colors with focus taking priority over MouseIn. The gradient brush is built from a
		/// rectangle sized to Size, while the fill covers ClientRectangle.
		/// </summary>
		private void AuButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g=e.Graphics;
			Rectangle tr=new Rectangle(new Point(0,0),this.Size);
			using(Region clip=new Region(tr))
				g.Clip=clip;
			Color scolor;
			Color ecolor;
			if(this.Focused)
			{
				scolor=focusedSColor;
				ecolor=focusedEColor;
			}
			else if(this.MouseIn)
			{
				scolor=highlightSColor;
				ecolor=highlightEColor;
			}
			else
			{
				scolor=SColor;
				ecolor=EColor;
			}
			Brush fillBrush;
			if(this.UseGradient)
				fillBrush=new LinearGradientBrush(tr,scolor,ecolor,this.m_Angle);
			else
				fillBrush=new SolidBrush(scolor);
			
			g.FillRectangle(fillBrush,this.ClientRectangle);
			fillBrush.Dispose();
			
			// Centers the text with rounding. For example, a 60-wide client and a 40.4-wide string
			// give (60-40.4)/2+0.5 = 10.3, which truncates to 10. Left is never less than 2, but
			// top is not clamped, so it can go negative when the text is taller than the control.
			SizeF strsize=g.MeasureString(this.Text,this.Font);
			int left=(int)((this.ClientRectangle.Width-strsize.Width)/2.0f+0.5f);
			if(left<2)
				left=2;
			int top=(int)((this.ClientRectangle.Height-strsize.Height)/2.0f+0.5f);
			Pen pen=new Pen(Color.Black,1);
			Brush textBrush=new SolidBrush(this.ForeColor);
			if(this.Focused)
			{
				g.DrawRectangle(pen,0,0,this.ClientRectangle.Width-1,this.ClientRectangle.Height-1);
				g.DrawString(this.Text,this.Font,textBrush,left,top);
			}
			else
			{
				g.DrawRectangle(pen,0,0,this.ClientRectangle.Width-1,this.ClientRectangle.Height-1);
				g.DrawString(this.Text,this.Font,textBrush,left,top);
			}
			pen.Dispose();
			textBrush.Dispose();
		}

		private void AuButton_Resize(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}
		/// <summary>
		/// Values outside 0..359 are ignored and the old angle stays. Convert.ToInt16 throws
		/// OverflowException for values beyond the short range, such as 40000, and the catch also
		/// leaves the angle unchanged.
		/// </summary>
		[DefaultValue(90)]
		[Category("Extended")]
		public int GradientAngle
		{
			get
			{
				return m_Angle;
			}
			set
			{
				int angle=m_Angle;
				try
				{
					angle=Convert.ToInt16(value);

					if(angle<0||angle>359)
						return;
				}
				catch
				{
					return;
				}
				this.m_Angle=angle;
				// A solid fill ignores the angle, so a repaint is needed only when the gradient is
				// on.
				if(m_UseGradient)
				this.Invalidate();	
			}
		}
		[DefaultValue(true)]
		[Category("Extended")]
		public bool UseGradient
		{
			get
			{
				return m_UseGradient;
			}
			set
			{
				this.m_UseGradient=value;
				this.Invalidate();				
			}
		}
		[Category("Extended")]
		public new Color BackColor
		{
			get
			{
				return this.SColor;
			}
			set
			{
				this.SColor=value;
				this.Invalidate();			
			}
		}
		[Category("Extended")]
		public Color BackEndColor
		{
			get
			{
				return this.EColor;
			}
			set
			{
				this.EColor=value;
				this.Invalidate();			
			}
		}
		[Category("Extended")]
		public Color FocusedColor
		{
			get
			{
				return this.focusedSColor;
			}
			set
			{
				this.focusedSColor=value;
				this.Invalidate();			
			}
		}
		[Category("Extended")]
		public Color FocusedEndColor
		{
			get
			{
				return this.focusedEColor;
			}
			set
			{
				this.focusedEColor=value;
				this.Invalidate();			
			}
		}
		[Category("Extended")]
		public Color HighlightColor
		{
			get
			{
				return this.highlightSColor;
			}
			set
			{
				this.highlightSColor=value;
				this.Invalidate();			
			}
		}
		[Category("Extended")]
		public Color HighlightEndColor
		{
			get
			{
				return this.highlightEColor;
			}
			set
			{
				this.highlightEColor=value;
				this.Invalidate();			
			}
		}

		private void AuButton_MouseEnter(object sender, System.EventArgs e)
		{
			MouseIn=true;
			this.Invalidate();
		}

		private void AuButton_MouseLeave(object sender, System.EventArgs e)
		{
			MouseIn=false;
			this.Invalidate();
		}
	}
}
