#region Using directives

using System;
using System.Drawing;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents a button in the item area of the selected group that scrolls its items by one item.
	/// </summary>
	public class ItemScrollButtonUIElement : ButtonUIElementBase
	{
		/// <summary>
		/// True for the button that shows later items (down, or right when the items run across);
		/// false for the one that shows earlier items.
		/// </summary>
		private bool scrollForward;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="ItemScrollButtonUIElement"/>
		/// </summary>
		/// <param name="parent">The <see cref="GroupUIElement"/></param>
		/// <param name="scrollForward">True to scroll to later items, false to earlier ones.</param>
		public ItemScrollButtonUIElement( GroupUIElement parent, bool scrollForward ) : base( parent )
		{
			this.scrollForward = scrollForward;
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// Returns the button style used to draw the element
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				if ( this.Control is UltraListBar )
					return ((UltraListBar)this.Control).ItemButtonStyleResolved;

				return UIElementButtonStyle.Button3D;
			}
		}

		/// <summary>
		/// Gives the button the colour of a button face unless an appearance sets one.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Scrolls the group's items by one.
		/// </summary>
		protected override void OnClick()
		{
			GroupUIElement groupElement = (GroupUIElement)this.GetAncestor( typeof( GroupUIElement ) );
			int index = groupElement.FirstItemIndex + ( this.scrollForward ? 1 : -1 );

			if ( index >= 0 && index < groupElement.Group.Items.Count )
			{
				groupElement.FirstItemIndex = index;
				groupElement.DirtyChildElements();
			}

			base.OnClick();
		}

		/// <summary>
		/// Draws the arrow.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			GroupUIElement groupElement = (GroupUIElement)this.GetAncestor( typeof( GroupUIElement ) );
			bool vertical, largeIcons;

			groupElement.SetupFlags( out vertical, out largeIcons );

			bool across = !vertical && largeIcons;
			Rectangle rect = this.RectInsideBorders;
			int size = Math.Max( 2, Math.Min( rect.Width, rect.Height ) / 4 );
			Point center = new Point( rect.Left + rect.Width / 2, rect.Top + rect.Height / 2 );
			int tip = this.scrollForward ? size : -size;
			Point[ ] arrow = across
				? new Point[ ] { new Point( center.X + tip, center.Y ), new Point( center.X - tip, center.Y - size ), new Point( center.X - tip, center.Y + size ) }
				: new Point[ ] { new Point( center.X, center.Y + tip ), new Point( center.X - size, center.Y - tip ), new Point( center.X + size, center.Y - tip ) };
			Color color = drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : drawParams.AppearanceData.ForeColor;

			using ( SolidBrush brush = new SolidBrush( color ) )
				drawParams.Graphics.FillPolygon( brush, arrow );
		}

		#endregion // Base Class Overrides
	}
}
