namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Determines whether the item should be rendered with small icons or large icons.
	/// </summary>
	public enum Style
	{
		/// <summary>
		/// The image corresponsing to <see cref="Item.LargeImageIndex"/> is displayed in the item.
		/// </summary>
		LargeIcons = 0,
		
		/// <summary>
		/// The image corresponsing to <see cref="Item.SmallImageIndex"/> is displayed in the item.
		/// </summary>
		SmallIcons
	}
}
