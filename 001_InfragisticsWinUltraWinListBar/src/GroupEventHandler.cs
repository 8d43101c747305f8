namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents the method that will handle the group related events exposed by the <see cref="UltraListBar"/> control.
	/// </summary>
	/// <param name="sender">The object that sent the event.</param>
	/// <param name="e"><see cref="GroupEventArgs"/> that contains the event data.</param>
	public delegate void GroupEventHandler( object sender, GroupEventArgs e );
}
