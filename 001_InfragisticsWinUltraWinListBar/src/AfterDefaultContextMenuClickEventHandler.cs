namespace Infragistics.Win.UltraWinListBar
{	
	/// <summary>
	/// Represents the method that will handle an event that is invoked after a default context menu has been clicked.
	/// </summary>
	/// <param name="sender">The object that sent the event.</param>
	/// <param name="e">A <see cref="AfterDefaultContextMenuClickArgs"/> object that contains the event data.</param>
	public delegate void AfterDefaultContextMenuClickEventHandler( object sender, AfterDefaultContextMenuClickArgs e );
}
