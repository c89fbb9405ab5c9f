/*
 * Static drawing helpers for controls that paint their own frame. DrawEdges draws a one-pixel
 * frame: flagged sides use a border pen and the other sides use a pen in the parent's color.
 * DrawTextBox paints a text box's frame straight onto its window device context, choosing what to
 * draw from a DrawState and calling DrawEdges for the normal, disabled and non-hot-tracked hot
 * states. RequestMouseLeaveMessage asks Windows to send the window a mouse-leave notification.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Garvibex.Win32;

namespace Garvibex.General
{
	/// <summary>
	/// Some drawing routines.
	/// </summary>
	public class DrawingUtils
	{
		/// <summary>
		/// All members are static, so an instance carries nothing.
		/// </summary>
		public DrawingUtils()
		{}
		
		/// <summary>
		/// Draw edges around window.
		/// </summary>
		/// <param name="g"> </param>
		/// <param name="edges"> </param>
		/// <param name="rect"> </param>
		/// <param name="borderPen"> </param>
		/// <param name="windowPen"> </param>
		public static void DrawEdges( Graphics g, AnchorStyles edges, Rectangle rect, Pen borderPen, Pen windowPen )
		{
			// With no flagged side, the whole frame is drawn in the window pen.
			if( edges == AnchorStyles.None ) // Window border only
			{																	
				// DrawRectangle covers Width + 1 pixels, so subtracting 1 keeps the frame on the
				// last row and column of rect.
				g.DrawRectangle( windowPen, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1 );
				return;
			}
			
			// Unflagged sides are drawn in the parent's color, so they blend into the surroundings
			// rather than being left unpainted.
			Pen	drawPen = (( edges & AnchorStyles.Left ) != 0) ? borderPen : windowPen;
			g.DrawLine( drawPen, new Point( rect.Left, rect.Top ), new Point( rect.Left, rect.Bottom - 1 ) );
			
			drawPen = (( edges & AnchorStyles.Right ) != 0) ? borderPen : windowPen;
			g.DrawLine( drawPen, new Point( rect.Right - 1, rect.Top ), new Point( rect.Right - 1, rect.Bottom ) );
			
			drawPen = (( edges & AnchorStyles.Top ) != 0) ? borderPen : windowPen;
			// The horizontal lines run from Left + 1 to Right - 2, leaving the corner pixels to
			// the vertical lines.
			g.DrawLine( drawPen, new Point( rect.Left + 1, rect.Top ), new Point( rect.Right - 2, rect.Top ) );
			
			drawPen = (( edges & AnchorStyles.Bottom ) != 0) ? borderPen : windowPen;
			g.DrawLine( drawPen, new Point( rect.Left + 1, rect.Bottom - 1 ), new Point( rect.Right - 2, rect.Bottom - 1 ) );
		}

		public static void DrawTextBox( IntPtr hWnd, Color parentColor, Color backColor, Color borderColor, Color hotTrackColor, bool hotTrack, AnchorStyles edges, Font font, string text, DrawState drawState  )
		{			
			// User simulates text box
			RECT wnd_rect = new RECT();
			WindowsAPI.GetWindowRect( hWnd, ref wnd_rect );
			// The window rectangle is in screen coordinates; only its size is kept, because
			// drawing goes through the window DC whose origin is the window's top-left corner.
			Rectangle rect = new Rectangle( 0, 0, wnd_rect.right-wnd_rect.left, wnd_rect.bottom-wnd_rect.top );
			
			// GetWindowDC covers the whole window including the nonclient border, which is where
			// this frame is painted.
			IntPtr hdc = WindowsAPI.GetWindowDC( hWnd );
			
			using( Graphics g = Graphics.FromHdc( hdc ) )
			{
				using( Pen backPen = new Pen( backColor ) )
				using( Pen parentPen = new Pen( parentColor ) )
				using( Pen border = new Pen( borderColor ) )
				{						
					// A back-colored ring one pixel inside the outer frame.
					g.DrawRectangle( backPen, rect.Left + 1, rect.Top + 1, rect.Width - 3, rect.Height - 3 );

					// Any other state leaves only the inner ring drawn.
					if( drawState == DrawState.Normal ) // Normal state
					{							
						DrawEdges( g, edges, rect, border, parentPen );
					}
					else if( drawState == DrawState.Hot ) // Hot state
					{
						if( hotTrack )
						{
							using( Pen hotTrackPen = new Pen( hotTrackColor ) )
							{
								g.DrawRectangle( hotTrackPen, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1 );
							}
						}
						else
						{
							DrawEdges( g, edges, rect, border, parentPen );
						}
					}
					else if( drawState == DrawState.Disabled ) // Disabled state 
					{								
						using( Brush backBrush = new SolidBrush( backColor ) )
						{
							// Filling the whole rect covers the inner ring and old content before
							// the gray text and frame go on top.
							g.FillRectangle( backBrush, rect );
						}
						
						Size sz = TextUtil.GetTextSize( g, text, font );
						// Text starts one pixel from the left and is centered vertically.
						Point drawPoint = new Point( rect.Left + 1, rect.Top + ( rect.Height - sz.Height ) / 2 );
						
						g.DrawString( text, font, SystemBrushes.ControlDark, drawPoint  );
						
						DrawEdges( g, edges, rect, border, parentPen );
					}					
				}
			}
			// Released after the using block has disposed the Graphics built on this DC.
			WindowsAPI.ReleaseDC( hWnd, hdc );
		}
		
		public static void RequestMouseLeaveMessage( IntPtr hWnd )
		{
			TRACKMOUSEEVENTS tme = new TRACKMOUSEEVENTS();
			// cbSize must equal the structure size, which depends on the size of the handle field.
			tme.cbSize = (uint)Marshal.SizeOf( typeof( TRACKMOUSEEVENTS ) );
			// TME_LEAVE requests one mouse-leave message; Windows stops tracking after sending it,
			// so the call must be repeated for each later leave.
			tme.dwFlags = (uint)TRACKMOUSEEVENT.TME_LEAVE;
			tme.hWnd = hWnd;
			tme.dwHoverTime = 0;
			
			WindowsAPI.TrackMouseEvent( ref tme );
		}
	}
}
