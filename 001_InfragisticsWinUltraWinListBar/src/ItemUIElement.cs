#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;


#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Heirarchy:  <see cref="UIElement"/> &gt; <see cref="ButtonUIElementBase"/> &gt; ItemUIElement.
	/// </summary>
	public class ItemUIElement : ButtonUIElementBase
	{
		/// <summary>
		/// Pixels of border drawn around the icon on each side, so a large icon's image rectangle
		/// is 32 + 2*2 = 36 pixels square.
		/// </summary>
		private const int imageBorderSize	= 2;
		private const int largeIconPadding	= 7;
		private const int largeIconSize		= 32;
        /// <summary>
        /// Width of the column one large-icon item takes when items run across the bar; text is
        /// wrapped to this width and centred in it.
        /// </summary>
        private const int largeIconHorizontalAreaWidth = 80;
		private const int smallIconSize		= 16;
		private const int smallIconTopPadding  = 4;
		private const int smallIconLeftPadding = 6;
		private const int smallIconRightPadding= 2;

		private ItemTextUIElement textElement;
		private ItemImageUIElement imageElement;
 
		/// <summary>
		/// Initializes a new instance of ItemUIElement.
		/// </summary>
		/// <param name="parent">ItemUIElement's parent</param>
		/// <param name="item">The Item</param>
		public ItemUIElement( UIElement parent, Item item ) : base( parent )
		{
			//Set context for accessor
			this.PrimaryContext = item;

			//Create image element and text
			this.imageElement = new ItemImageUIElement( this, item.GetImage());
			this.ChildElements.Add( this.imageElement );

			this.textElement =	new ItemTextUIElement( this, item.Text );
			this.ChildElements.Add( this.textElement );

		}

		/// <summary>
		/// Gets the appearance object for our element.
		/// </summary>
		/// <param name="appearance">Appearance Data</param>
		/// <param name="requestedProps">Flags requested</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Both hot-tracking and mouse-down must be set together, meaning the button is pressed
			// with the pointer still over it; either flag alone clears the item's mouse-in state.
			if( ( this.ButtonState & ( UIElementButtonState.UIElementState_HotTracking | UIElementButtonState.UIElementState_MouseDown ) ) == ( UIElementButtonState.UIElementState_HotTracking | UIElementButtonState.UIElementState_MouseDown ) )
			{
				this.Item.MouseInItemImage = this.Item.MouseInItemText = true;
			}
			else
			{
				this.Item.MouseInItemImage = this.Item.MouseInItemText = false;
			}

			// Flat-mode colours are set here before the item resolves its appearance, and each
			// flag is cleared from requestedProps so the later resolve does not overwrite the
			// colour.
			if (this.ControlElement.UltraControl.IsFlatMode)
			{
				bool hotTracking = (this.ButtonState & UIElementButtonState.UIElementState_HotTracking) == UIElementButtonState.UIElementState_HotTracking;
				bool mouseDown = (this.ButtonState & UIElementButtonState.UIElementState_MouseDown) == UIElementButtonState.UIElementState_MouseDown;

				if ( hotTracking || mouseDown )
				{
					appearance.BorderColor3DBase = XPItemColor.HighlightBorder;
					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor3DBase;
				}

				// Pressed with the pointer over the item gets the mouse-down colour; hover alone,
				// or pressed after the pointer has left, gets the mouse-over colour.
				if ( ( hotTracking && mouseDown ) )
				{
					appearance.BackColor = XPItemColor.HighlightMouseDown;
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}
				else if ( mouseDown || hotTracking )
				{
					appearance.BackColor = XPItemColor.HighlightMouseOver;
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}
			}

			// Resolve the merged appearance which includes group, listbar
			// appearance built in color merging, control level color and
			// merging, etc.
			this.Item.ResolveAppearance(ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Returns the context Item.
		/// </summary>
		public Item Item
		{
			get
			{
				return (Item)this.GetContext(typeof(Item));
			}
		}

		/// <summary>
		/// Makes sure the image and text elements are the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The children are cleared and added again in a fixed order, image first and then
			// text, so the element always holds exactly these two.
			if ( this.childElementsCollection != null )
			{
				this.ChildElements.Clear();
			}

			this.ChildElements.Add( this.imageElement );
			this.ChildElements.Add( this.textElement );

			if ( this.Item.Group.Style == Style.LargeIcons )
			{
				this.textElement.MultiLine = true;
				return;
			}

			this.textElement.MultiLine = false;
		}

		/// <summary>
		/// Measures the item without moving this element; the result is the rectangle it would
		/// take.
		/// </summary>
		internal System.Drawing.Rectangle GetSizeAndPosition( bool vertical, bool largeIcons, System.Drawing.Rectangle rectAvailable)
		{
			if (vertical)
			{
				return this.SizeAndPositionVertical(largeIcons, rectAvailable, false);
			}
			else
			{
				return this.SizeAndPositionHorizontal(largeIcons, rectAvailable, false);
			}
		}

		/// <summary>
		/// Same layout as GetSizeAndPosition, but it also assigns the result to this element's
		/// Rect.
		/// </summary>
		internal System.Drawing.Rectangle AdjustSizeAndPosition( bool vertical, bool largeIcons, System.Drawing.Rectangle rectAvailable )
		{
			if (vertical)
			{
				return this.SizeAndPositionVertical(largeIcons, rectAvailable, true );
			}
			else
			{
				return this.SizeAndPositionHorizontal(largeIcons, rectAvailable, true );
			}
		}

		/// <summary>
		/// Layout for a bar whose items run down it. The returned rectangle keeps the full
		/// available width, and its height reaches the lower of the icon and text bottoms.
		/// </summary>
		private System.Drawing.Rectangle SizeAndPositionVertical( bool largeIcons, System.Drawing.Rectangle rectAvailable, bool updateSizeAndPosition )
		{
			ItemImageUIElement imageElement = null;
			ItemTextUIElement  textElement = null;
			int itemHeight, itemWidth;
			Item item = this.Item;
			
			AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;
			// Only font data is requested here, so any appearance font of the item overrides the
			// control font just for measuring.
			item.ResolveAppearance( ref appData, ref flags );
			Font itemFont = item.Group.Control.Font;

			// Resolve the Item's appearance
			Font fontCreated = null;
            if (appData.HasFontData)
			{
				// A created font is owned here and disposed once measuring is done; the control
				// font is never disposed.
				fontCreated = appData.CreateFont( itemFont );
				if(fontCreated != null)
					itemFont = fontCreated;
			}

			// Use the ListBars's designated font
			itemHeight = itemFont.Height + 1;


			textElement = (ItemTextUIElement)ExtractExistingElement(this.ChildElements, typeof(ItemTextUIElement), false);
			textElement.Text = item.Text;

			imageElement = (ItemImageUIElement)ExtractExistingElement(this.ChildElements, typeof(ItemImageUIElement), false);
			imageElement.Image = item.GetImage();

			// Use a cached graphics object when making these calcs.
			Graphics g = DrawUtility.GetCachedGraphics( this.Item.Group.Control );
			// Text is wrapped to the available width, so in large-icon mode a long caption adds
			// lines and the item grows taller.
			Size textSize = Size.Ceiling( DrawUtility.MeasureString(g, item.Text, itemFont, rectAvailable.Width, 
				DrawUtility.GetGdiDrawStringFlags(this)));
			DrawUtility.ReleaseCachedGraphics( g );

			if(fontCreated != null)
				fontCreated.Dispose();

			// Need to calculate the height dependent on whether we are using large or small icons.
			if (largeIcons)
			{
				// Position Icon
				imageElement.Rect = new System.Drawing.Rectangle( rectAvailable.Left + (rectAvailable.Width/2) -
					ItemUIElement.smallIconSize - ItemUIElement.imageBorderSize, 
					rectAvailable.Top + ItemUIElement.largeIconPadding,
					ItemUIElement.largeIconSize + (2*ItemUIElement.imageBorderSize), 
					ItemUIElement.largeIconSize+ (2*ItemUIElement.imageBorderSize));

				// Position Text
				textElement.MultiLine = true;

				itemHeight = textSize.Height + 1;

				// Centred in the middle of the available width.
				itemWidth  = textSize.Width;
				// Compensate for border
				itemWidth += 4;

				int left = rectAvailable.Left + rectAvailable.Width/2 - (itemWidth/2);

				textElement.Rect = new System.Drawing.Rectangle(left,
					imageElement.Rect.Bottom,
					itemWidth,
					itemHeight);
			}
			else
			{
				// Position Icon
				imageElement.Rect = new System.Drawing.Rectangle(rectAvailable.Left + ItemUIElement.smallIconLeftPadding,
					rectAvailable.Top + ItemUIElement.smallIconTopPadding,
					ItemUIElement.smallIconSize, 
					ItemUIElement.smallIconSize);

				imageElement.EnsureImageSize( new System.Drawing.Size(ItemUIElement.smallIconSize,ItemUIElement.smallIconSize) );

				// Position Text
				textElement.MultiLine = false;

				itemWidth = rectAvailable.Right - (imageElement.Rect.Right + ItemUIElement.smallIconRightPadding);
				// Text width is capped at the room beyond the icon, less one more padding, and at
				// the measured width plus 6; with a 200-wide area starting at 0, the icon ends at
				// 22, the room is 200 - 24 - 2 = 174, and a 50-pixel caption gets 56.
				itemWidth = Math.Min( itemWidth - ItemUIElement.smallIconRightPadding, textSize.Width + ItemUIElement.smallIconLeftPadding);

				textElement.Rect = new System.Drawing.Rectangle(imageElement.Rect.Right + ItemUIElement.smallIconRightPadding,
					imageElement.Rect.Top,
					itemWidth,
					itemHeight);
			}

			System.Drawing.Rectangle saveRect = new System.Drawing.Rectangle( rectAvailable.Left, rectAvailable.Top, rectAvailable.Width,
				Math.Max( textElement.Rect.Bottom, imageElement.Rect.Bottom ) - rectAvailable.Top );

			if (updateSizeAndPosition)
			{
				this.Rect = saveRect;
			}

			return saveRect;
		}

		/// <summary>
		/// Layout for a bar whose items run across it. In large-icon mode the item is at least 80
		/// wide and takes the full available height; in small-icon mode its width ends at the
		/// text's right edge.
		/// </summary>
		private System.Drawing.Rectangle SizeAndPositionHorizontal( bool largeIcons, System.Drawing.Rectangle rectAvailable, bool updateSizeAndPosition )
		{
			ItemImageUIElement imageElement = null;
			ItemTextUIElement  textElement = null;
			int itemHeight = 0;
			int itemWidth = 0;
			System.Drawing.Rectangle saveRect;
			Item item = this.Item;
			
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontData;
			item.ResolveAppearance( ref appData, ref flags );
			Font itemFont = item.Group.Control.Font;

			// Resolve the Item's appearance
			Font fontCreated = null;
            if (appData.HasFontData)
            {
				fontCreated = appData.CreateFont( itemFont );
				if(fontCreated != null)
					itemFont = fontCreated;
			}

			// Use the ListBars's designated font
			itemHeight = itemFont.Height + 1;

			// IMPORTANT: When we calculate the string size we are going to do 
			// word wrapping (multiline if necessary). Therefore, we need to 
			// provide the available width so the string size can figure out 
			// the actual space its going to need (which needs to be calc'd so 
			// that the scrolling of the client area of the scrollable region 
			// can be calculated).

			// Use a cached graphics object here as well.
			Graphics g = DrawUtility.GetCachedGraphics( this.Item.Group.Control );
			// Large icons wrap text within the fixed 80-pixel column, not the whole available
			// width.
			int availWidth = largeIcons ? largeIconHorizontalAreaWidth: rectAvailable.Width;
			Size textSize = Size.Ceiling( DrawUtility.MeasureString(g, item.Text, 
				itemFont, availWidth, 
				DrawUtility.GetGdiDrawStringFlags(this)));
			DrawUtility.ReleaseCachedGraphics( g );

			if(fontCreated != null)
				fontCreated.Dispose();
			
			// Need to calculate the height dependent on whether we are using large or small icons.
			if (largeIcons)
			{
				imageElement = (ItemImageUIElement)ExtractExistingElement(this.ChildElements, typeof(ItemImageUIElement), false);
				imageElement.Image = item.GetImage();

				// Position Icon
				imageElement.Rect = new System.Drawing.Rectangle( rectAvailable.Left + (ItemUIElement.largeIconHorizontalAreaWidth/2) -
					ItemUIElement.smallIconSize - ItemUIElement.imageBorderSize, 
					rectAvailable.Top + (rectAvailable.Height/2) - (ItemUIElement.smallIconSize),
					ItemUIElement.largeIconSize + (2*ItemUIElement.imageBorderSize), 
					ItemUIElement.largeIconSize + (2*ItemUIElement.imageBorderSize));				

				// Position Text
				textElement = (ItemTextUIElement)ExtractExistingElement(this.ChildElements, typeof(ItemTextUIElement), false);
				textElement.MultiLine = true;
				textElement.Text = item.Text;

				// Text height is clipped to the room left below the icon, so it can be zero or
				// negative when the area is short.
				itemHeight = Math.Min( textSize.Height, rectAvailable.Bottom - imageElement.Rect.Bottom );

				itemWidth = textSize.Width;

				// Centred in the middle of the available width.
				int left = rectAvailable.Left + (ItemUIElement.largeIconHorizontalAreaWidth/2) - (itemWidth/2);

				textElement.Rect = new System.Drawing.Rectangle(left,
					imageElement.Rect.Bottom,
					itemWidth,
					itemHeight);

				// Needs to be at least as wide as the large icon area.
				saveRect = new System.Drawing.Rectangle( rectAvailable.Left, rectAvailable.Top, Math.Max( itemWidth, largeIconHorizontalAreaWidth ),
					rectAvailable.Height);
			}
			else
			{
				imageElement = (ItemImageUIElement)ExtractExistingElement(this.ChildElements, typeof(ItemImageUIElement), false);
				imageElement.Image = item.GetImage();

				// Position Icon
				imageElement.Rect = new System.Drawing.Rectangle( rectAvailable.Left + ItemUIElement.smallIconLeftPadding,
					rectAvailable.Top + ItemUIElement.smallIconTopPadding,
					ItemUIElement.smallIconSize, 
					ItemUIElement.smallIconSize);

				imageElement.EnsureImageSize( new System.Drawing.Size(ItemUIElement.smallIconSize,ItemUIElement.smallIconSize) );

				// Position Text
				textElement = (ItemTextUIElement)ExtractExistingElement(this.ChildElements, typeof(ItemTextUIElement), false);
				textElement.MultiLine = false;
				textElement.Text = item.Text;

				itemWidth = rectAvailable.Right - (imageElement.Rect.Right + ItemUIElement.smallIconRightPadding);
				itemWidth = Math.Min( itemWidth - ItemUIElement.smallIconRightPadding, textSize.Width + ItemUIElement.smallIconLeftPadding);

				textElement.Rect = new System.Drawing.Rectangle(imageElement.Rect.Right + ItemUIElement.smallIconRightPadding,
					imageElement.Rect.Top,
					itemWidth,
					itemHeight);
			
				saveRect = new System.Drawing.Rectangle( rectAvailable.Left, rectAvailable.Top, textElement.Rect.Right - rectAvailable.Left,
					Math.Max( textElement.Rect.Bottom - rectAvailable.Top, imageElement.Rect.Bottom - rectAvailable.Top) );
			}
		
			if (updateSizeAndPosition)
			{
				this.Rect = saveRect;
			}

			return saveRect;
		}


		protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			UltraListBar ultraListBar = this.Control as UltraListBar;

			// A right click shows the item's context menu only outside design mode and when
			// ShowContextMenus is set; the base press handling is skipped then, so the item is not
			// pressed or selected.
			if (ultraListBar != null && !ultraListBar.IsDesignMode && ultraListBar.ShowContextMenus && e.Button == MouseButtons.Right)
			{
				ultraListBar.GetItemContextMenu( this.Item ).Show(this.Control, new System.Drawing.Point(e.X, e.Y));
			}
			else
			{
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			}

			return false;
		}

        private bool PtInChild(System.Drawing.Point pt)
		{
            if ( imageElement != null )
			{
                System.Drawing.Rectangle rect = imageElement.ClipRect;
				if (rect.Contains(pt))
					return true;
			}
            if ( textElement != null && textElement.ClipRect.Contains(pt) )
				return true;

			return false;
		}

		/// <summary>
		/// Returns the button style of the element
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.FlatButton;  }
		}

		/// <summary>
		/// Processes MouseUp message.
		/// </summary>
		protected override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// Selection is reported only when the release completes a press that is still over the
			// item.
			if ( ( this.ButtonState & ( UIElementButtonState.UIElementState_HotTracking | UIElementButtonState.UIElementState_MouseDown ) ) == ( UIElementButtonState.UIElementState_HotTracking | UIElementButtonState.UIElementState_MouseDown ) )
			{
				((UltraListBar)this.Control).SelectedItemChanged( this.Item );
				// Handlers of the selection change may dispose the control, and the base handler
				// must not run on it then.
				if( this.Control.IsDisposed )
				{
					return false;
				}
			}
			return base.OnMouseUp(e);
		}

		public override bool Contains(System.Drawing.Point point)
		{
			// Hit testing counts only the icon and text clip rectangles, so padding between and
			// around them does not belong to the item.
			return PtInChild(point);
		}

		/// <summary>
		/// Gets a value which determines if a button style element is 'active' based on its 
		/// associated mouse state. 
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
				// Always true, so the button-style hover and pressed states apply whatever the
				// mouse state.
				return true;
			}
		}

		protected override bool ClipChildren
		{
			get { return true; }
		}

		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.Cursor;
				// The cursor is taken from the item's resolved appearance on each read.
				this.Item.ResolveAppearance( ref appData, ref flags );

				return appData.Cursor;
			}
		}

		// Explicitly override the item background and background image drawing since the Item has correct 
		// backgrounds of its own.
		#region Item Background and Background Image Draw Prevention

		/// <summary>
		/// Called when the element's background is to be drawn
		/// </summary>
		/// <param name="drawParams">Parameters to assist with element drawing</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Do nothing
		}

		/// <summary>
		/// Draws the back image of the element using the information provided in the 
		/// ImageDrawParams struct.
		/// </summary>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// Do nothing
		}

		#endregion Item Background and Background Image Draw Prevention
	}
}
