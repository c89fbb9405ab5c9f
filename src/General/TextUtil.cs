using System.Drawing;

namespace Garvibex.General
{
	/// <summary>
	/// Text measuring routines.
	/// </summary>
	public class TextUtil
	{
		/// <summary>
		/// Size of the text drawn in the given font, rounded up to whole pixels.
		/// </summary>
		public static Size GetTextSize( Graphics g, string text, Font font )
		{
			return Size.Ceiling( g.MeasureString( text, font ) );
		}
	}
}
