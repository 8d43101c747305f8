#region Using directives

using System;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents the UI element that shows the text of an <see cref="Item"/>; it is a child of the
	/// <see cref="ItemUIElement"/> and draws with the item's resolved appearance.
	/// </summary>
	public class ItemTextUIElement : TextUIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="ItemTextUIElement"/>
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="text">Text of the item</param>
		public ItemTextUIElement( UIElement parent, string text ) : base( parent, text )
		{
		}

		#endregion // Constructor
	}
}
