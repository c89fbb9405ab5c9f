/*
 * Paints a panel as a colored caption band, optional edge lines and a client area filled with
 * BackColor, all inside OnPaint. Each property setter stores its value and invalidates, so the
 * next paint uses it. OnPaint works on one rectangle: DrawEdges draws the chosen sides and shrinks
 * that rectangle by reference to the interior. The caption band is then filled from the top of the
 * interior, any part below it gets BackColor, and the caption text is vertically centered in the
 * band. A negative CaptionHeight makes the caption cover the whole panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Text;
using System.ComponentModel.Design;

namespace Garvibex.Controls
{
	/// <summary>
	/// Panel displaying with caption.
	/// </summary>
	[ToolboxBitmap(typeof(AuHeaderPanel))]
	public class AuHeaderPanel : Panel
	{
		// Private members
		private static Color DefCaptionColor  = Color.FromArgb( 104, 123, 157 );

		// Caption
		private string		m_Caption = null;
		/// <summary>
		/// Horizontal shift of the caption text in pixels; only positive values are applied.
		/// </summary>
		private int			m_Margin = 0;
		/// <summary>
		/// Negative means the caption fills the whole display rectangle.
		/// </summary>
		private int			m_CaptionHeight = -1;
		private TextRenderingHint m_FontQuality = TextRenderingHint.ClearTypeGridFit;
		private Color		m_CaptionColor = DefCaptionColor;
		private Color		m_CaptionEndColor = Color.White;
		
		// Edges
		private Color		m_EdgesColor = Color.Black;
		/// <summary>
		/// Side flags for DrawEdges: all four draw one rectangle, None draws nothing.
		/// </summary>
		private AnchorStyles m_Edges = AnchorStyles.None;
		/// <summary>
		/// Used as the pen width; zero or less skips edge drawing entirely.
		/// </summary>
		private int			m_EdgesWidth = 1;

		// Caption
		private bool		m_UseGradient = false;
		/// <summary>
		/// Degrees passed to LinearGradientBrush; the setter keeps it within 0–359.
		/// </summary>
		private int			m_Angle = 0;
		private EdgesType	m_EdgesTarget;
		
		/// <summary>
		/// AuHeaderPanel constructor.
		/// </summary>
		public AuHeaderPanel() : base() 
		{
			// OnPaint paints everything itself into a double buffer without a separate background
			// erase, and ResizeRedraw repaints on every resize so the band and edges follow the
			// new size.
			SetStyle( ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.ResizeRedraw, true );
		}
		
		/// <summary>
		/// Prepaint.
		/// </summary>
		/// <param name="pe"> </param>
		protected override void OnPaint( PaintEventArgs pe )
		{
			Graphics g = pe.Graphics;
			Rectangle rect = this.DisplayRectangle;
			int captionHeight = (m_CaptionHeight<0) ? rect.Height : m_CaptionHeight;
			
			// edges					
			if( m_EdgesWidth > 0 ) // Draw edges
			{
				// With the Caption target, the edges frame only the caption band instead of the
				// whole panel.
				if( m_EdgesTarget == EdgesType.Caption )
					if( captionHeight < rect.Height ) rect.Height = captionHeight;
				
				using( Pen borderPen  = new Pen( m_EdgesColor, m_EdgesWidth ) ) 
				{
					// Passed by reference, so afterwards rect is the area inside the lines and the
					// caption and text start below and right of them.
					DrawEdges( g, ref rect, borderPen );				
				}
			}

			// Caption and client area
			if( captionHeight > 0 )
			{
				// Only when the caption is shorter than the interior is there a client area to
				// fill, and only then is rect cut down to the band.
				if( captionHeight < rect.Height )
				{
					using ( SolidBrush clientBrush = new SolidBrush( this.BackColor ) )
					{
						RectangleF clientRect;
						if( m_EdgesTarget == EdgesType.Caption ) 
							clientRect = new RectangleF( this.DisplayRectangle.X, captionHeight, this.DisplayRectangle.Width, rect.Height - captionHeight );
						else
							clientRect = new RectangleF( rect.X, captionHeight + rect.Y, rect.Width, rect.Height - captionHeight );
						
						g.FillRectangle( clientBrush, clientRect );
					}
					// Inside this branch the caption height is not negative, so this equals
					// captionHeight.
					rect.Height = m_CaptionHeight;
				}

				// The gradient runs across the band rectangle itself, so the angle turns it within
				// the band.
				Brush captionBrush;
				if (m_UseGradient)
					captionBrush = new LinearGradientBrush(rect, m_CaptionColor, m_CaptionEndColor,m_Angle);
				else
					captionBrush = new SolidBrush(m_CaptionColor);
				g.FillRectangle( captionBrush, rect );
				captionBrush.Dispose();
			}
			else
			{			
				// Caption height zero: no band, so the whole interior gets BackColor.
				using( SolidBrush clientBrush = new SolidBrush( this.BackColor ) )
				{	
					g.FillRectangle( clientBrush, rect );
				}
			}
			
			// Caption text
			if( captionHeight != 0 )
			{
				g.TextRenderingHint = m_FontQuality;

				// X moves right but Width is kept, so the text box extends past the right side by
				// the margin.
				if( m_Margin > 0 ) rect.X += m_Margin;
				rect.Height = captionHeight;

				// Vertical centering example: band 24, measured height 15.6 gives (int)(24 - 15.6
				// + 1) = 9, then 9 / 2 = 4 pixels down. If the text is taller than the band, it
				// stays at the top.
				SizeF textSize = g.MeasureString( m_Caption, this.Font );
				if( textSize.Height < rect.Height )
					rect.Y += (int)( rect.Height - textSize.Height + 1 ) / 2;
				
				using( SolidBrush fontBrush = new SolidBrush( this.ForeColor ) )
				{
					g.DrawString( m_Caption, this.Font, fontBrush, rect );
				}
			}
			
			// Called last, so Paint event handlers draw on top of the caption and edges.
			base.OnPaint( pe );
		}
		
		/// <summary>
		/// Caption property.
		/// </summary>
		[DefaultValue(null),Category("Extended")]
		public string Caption
		{
			get{ return m_Caption; }
			set
			{
				m_Caption = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Caption height.
		/// </summary>
		[Category("Extended"),DefaultValue(-1)]
		public int CaptionHeight
		{
			get{ return m_CaptionHeight; }
			set
			{
				m_CaptionHeight = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Caption left margin.
		/// </summary>
		[DefaultValue(0),Category("Extended")]
		public int Margin
		{
			get{ return m_Margin; }
			set
			{
				m_Margin = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Caption text render quality.
		/// </summary>
		[Category("Extended"),DefaultValue(TextRenderingHint.ClearTypeGridFit)]
		public TextRenderingHint FontQuality
		{
			get{ return m_FontQuality; }
			set
			{
				m_FontQuality = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Caption color.
		/// </summary>
		[Category("Extended")]
		public Color CaptionColor
		{
			get{ return m_CaptionColor; }
			set
			{
				m_CaptionColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Caption end color.
		/// </summary>
		[Category("Extended")]
		public Color CaptionEndColor
		{
			get{ return m_CaptionEndColor; }
			set
			{
				m_CaptionEndColor = value;
				// The end color and angle are only drawn with a gradient, so a repaint is skipped
				// otherwise.
				if (m_UseGradient) Invalidate();
			}
		}
		
		/// <summary>
		/// Gradient angle. Value be 0 - 359.
		/// </summary>
		[DefaultValue(0),Category("Extended")]
		public int GradientAngle
		{
			get{ return m_Angle; }
			set
			{
				int angle = m_Angle;
				try
				{
					// Convert.ToInt16 throws for values beyond the short range; the catch and the
					// range check both return and keep the previous angle.
					angle = Convert.ToInt16( value );
					if( angle < 0 || angle > 359 ) return;
				}
				catch
				{
					return;
				}
				m_Angle = angle;
				if (m_UseGradient) Invalidate();
			}
		}
		
		/// <summary>
		/// Use gradient.
		/// </summary>
		[DefaultValue(false),Category("Extended")]
		public bool UseGradient
		{
			get{ return m_UseGradient; }
			set
			{
				m_UseGradient = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Edges color.
		/// </summary>
		[Category("Extended")]
		public Color EdgesColor
		{
			get{ return m_EdgesColor; }
			set
			{
				m_EdgesColor = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Edges width.
		/// </summary>
		[DefaultValue(1),Category("Extended")]
		public int EdgesWidth
		{
			get{ return m_EdgesWidth; }
			set
			{
				m_EdgesWidth = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Edges target.
		/// </summary>
		[DefaultValue(1),Category("Extended")]
		public EdgesType EdgesTarget
		{
			get{ return m_EdgesTarget; }
			set
			{
				m_EdgesTarget = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Edges type.
		/// </summary>
		[DefaultValue(AnchorStyles.None),Category("Extended")]
		public AnchorStyles Edges
		{
			get{ return m_Edges; }
			set
			{
				m_Edges = value;
				Invalidate();
			}
		}
		
		
		/// <summary>
		/// Draw edges according Edges property.
		/// </summary>
		private void DrawEdges( Graphics g, ref Rectangle rect, Pen borderPen )
		{
			// A pen is centered on its line, so each line is moved half a pen width inward and the
			// border stays inside rect.
			if( m_Edges == ( AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Top|AnchorStyles.Bottom ) ) // Simple rectangle
			{
				// For pen width 2 on a 100x50 rect at 0,0, the rectangle is drawn at (1,1,98,48),
				// covering pixels 0–99. The rect then becomes (2,2,96,46).
				rect.Width -= (int)borderPen.Width;
				rect.Height -= (int)borderPen.Width;
				
				g.DrawRectangle( borderPen, rect.Left + (int)borderPen.Width / 2, rect.Top + (int)borderPen.Width / 2, rect.Width, rect.Height );			
				rect.Offset( (int)borderPen.Width, (int)borderPen.Width );
				rect.Width -= (int)borderPen.Width;
				rect.Height -= (int)borderPen.Width;
			}
			else if( m_Edges != AnchorStyles.None )
			{
				// Sides are handled in order. The left and right lines span the full height, and
				// the top and bottom lines span only the width that remains between them.
				if( ( m_Edges & AnchorStyles.Left ) != 0 )
				{
					g.DrawLine( borderPen, new Point( rect.X + (int)borderPen.Width / 2, rect.Y ), new Point( rect.X + (int)borderPen.Width / 2, rect.Bottom ) );
					rect.X += (int)borderPen.Width;
					rect.Width -= (int)borderPen.Width;
				}
				if( ( m_Edges & AnchorStyles.Right ) != 0 )
				{
					// (width + 1) / 2 rounds up on the right and bottom sides. For width 3 the
					// line sits 2 pixels in from Right, so it covers the last three pixels.
					g.DrawLine( borderPen, new Point( rect.Right - ( (int)borderPen.Width + 1 ) / 2, rect.Top ), new Point( rect.Right - ( (int)borderPen.Width + 1 ) / 2, rect.Bottom ) );
					rect.Width -= (int)borderPen.Width;
				}
				if( ( m_Edges & AnchorStyles.Top ) != 0 )
				{
					g.DrawLine( borderPen, new Point( rect.X, rect.Y + (int)borderPen.Width / 2 ), new Point( rect.Right, rect.Y + (int)borderPen.Width / 2 ) );
					rect.Y += (int)borderPen.Width;
					rect.Height -= (int)borderPen.Width;
				}
				if( ( m_Edges & AnchorStyles.Bottom ) != 0 )
				{
					g.DrawLine( borderPen, new Point( rect.Left, rect.Bottom - ( (int)borderPen.Width + 1 ) / 2 ), new Point( rect.Right, rect.Bottom - ( (int)borderPen.Width + 1 ) / 2 ) );
					rect.Height -= (int)borderPen.Width;
				}
			}
		}
	}   
}
