#region Using directives

using System;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Provides data for the item related events of the <see cref="UltraListBar"/> control.
	/// </summary>
	public class ItemEventArgs : EventArgs
	{
		private Item item;

		/// <summary>
		/// Initializes a new <see cref="ItemEventArgs"/> instance.
		/// </summary>
		/// <param name="item">The item the event is about.</param>
		public ItemEventArgs( Item item )
		{
			this.item = item;
		}

		/// <summary>
		/// Returns the item the event is about.
		/// </summary>
		public Item Item
		{
			get { return this.item; }
		}
	}
}
