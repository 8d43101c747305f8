#region Using directives

using System;
using System.Drawing;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents the UI element that shows the image of an <see cref="Item"/>; it is a child of the
	/// <see cref="ItemUIElement"/>.
	/// </summary>
	public class ItemImageUIElement : ImageUIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="ItemImageUIElement"/>
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="image">Image of the item</param>
		public ItemImageUIElement( UIElement parent, Image image ) : base( parent, image )
		{
		}

		#endregion // Constructor

		#region EnsureImageSize

		/// <summary>
		/// Makes sure the image is drawn no larger than <paramref name="size"/>: a larger image is scaled
		/// down to the element's rectangle, a smaller one is drawn at its own size.
		/// </summary>
		/// <param name="size">The largest size to draw the image at.</param>
		internal void EnsureImageSize( Size size )
		{
			this.Scaled = null != this.Image && ( this.Image.Width > size.Width || this.Image.Height > size.Height );
		}

		#endregion // EnsureImageSize
	}
}
