namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents the method that will handle the item related events exposed by the <see cref="UltraListBar"/> control.
	/// </summary>
	/// <param name="sender">The object that sent the event.</param>
	/// <param name="e"><see cref="ItemEventArgs"/> that contains the event data.</param>
	public delegate void ItemEventHandler( object sender, ItemEventArgs e );
}
