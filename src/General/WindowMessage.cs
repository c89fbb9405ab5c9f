namespace Garvibex.General
{
	/// <summary>
	/// Window messages the controls handle.
	/// </summary>
	public enum WindowMessage
	{
		WM_SETFOCUS = 0x0007,
		WM_KILLFOCUS = 0x0008,
		WM_PAINT = 0x000F,
		WM_NCPAINT = 0x0085,
		WM_MOUSEMOVE = 0x0200,
		MOUSELEAVE = 0x02A3
	}
}
