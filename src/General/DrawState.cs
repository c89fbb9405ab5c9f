namespace Garvibex.General
{
	/// <summary>
	/// Look of a flat-bordered control.
	/// </summary>
	public enum DrawState
	{
		Normal,
		Hot,
		Disabled
	}
}
