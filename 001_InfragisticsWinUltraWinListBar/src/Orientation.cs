namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Specifies the orientation of the <see cref="UltraListBar"/> control
	/// </summary>
	/// <remarks>
	/// <p class="body">Possible values: Vertical, Horizontal</p>
	/// </remarks>
	public enum Orientation
	{
		/// <summary>
		///  Groups are stacked from top to bottom of the <see cref="UltraListBar"/>.
		/// </summary>
		Vertical = 0,
		/// <summary>
		///  Groups are stacked from left to right of the <see cref="UltraListBar"/>.
		/// </summary>
		Horizontal = 1,
	}
}
