namespace Garvibex.Controls
{
	/// <summary>
	/// What the edges of AuHeaderPanel frame.
	/// </summary>
	public enum EdgesType
	{
		Panel,
		Caption
	}
}
