#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents the UI element of a <see cref="Group"/>: its header and, while the group is selected, the
	/// item area with the scroll buttons (and the group navigation buttons when the headers are hidden).
	/// </summary>
	public class GroupUIElement : UIElement
	{
		#region Private Members

		/// <summary>
		/// Pixels the header adds to the height of its font: button borders and a little space.
		/// </summary>
		private const int HeaderPadding = 8;
		private const int ScrollButtonSize = 16;
		private const int ScrollButtonMargin = 2;

		private GroupHeaderUIElement headerElement = null;
		private GroupItemAreaUIElement itemAreaElement = null;
		private ItemScrollButtonUIElement scrollBackElement = null;
		private ItemScrollButtonUIElement scrollForwardElement = null;

		/// <summary>
		/// While the headers are hidden, these buttons at the lower end of the selected group select the
		/// group before and after it; each shows the text of the group it selects.
		/// </summary>
		private ButtonUIElement previousGroupElement = null;
		private ButtonUIElement nextGroupElement = null;

		/// <summary>
		/// Index of the first item shown; the scroll position.
		/// </summary>
		private int firstItemIndex = 0;

		/// <summary>
		/// Index of the last item the item area could show, set by its layout.
		/// </summary>
		private int lastItemIndex = -1;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="GroupUIElement"/>
		/// </summary>
		/// <param name="parent">The control's element.</param>
		/// <param name="group">The group.</param>
		public GroupUIElement( UltraListBarUIElement parent, Group group ) : base( parent )
		{
			this.PrimaryContext = group;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns the Group object associated with this UIElement
		/// </summary>
		public Group Group
		{
			get { return (Group)this.GetContext( typeof( Group ) ); }
		}

		/// <summary>
		/// Returns or sets the index of the first item shown.
		/// </summary>
		public int FirstItemIndex
		{
			get { return this.firstItemIndex; }
			set { this.firstItemIndex = value; }
		}

		/// <summary>
		/// Returns or sets the index of the last item shown.
		/// </summary>
		public int LastItemIndex
		{
			get { return this.lastItemIndex; }
			set { this.lastItemIndex = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns the extent of the collapsed group along the stacking axis: the height of its header, or 0 when
		/// the control hides the headers.
		/// </summary>
		/// <returns>The height (the width when the control is Horizontal).</returns>
		public int GetMinimumHeight()
		{
			UltraListBar control = this.Group.Control;

			if ( !control.GroupHeadersVisible )
				return 0;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

			this.Group.ResolveHeaderAppearance( ref appData, ref requestedProps );

			Font font = appData.CreateFont( control.Font );
			int height = null != font ? font.Height : control.Font.Height;

			if ( null != font )
				font.Dispose();

			return height + GroupUIElement.HeaderPadding;
		}

		/// <summary>
		/// Returns how the items are laid out: whether the control stacks the groups vertically and whether the
		/// group shows large icons.
		/// </summary>
		internal void SetupFlags( out bool vertical, out bool largeIcons )
		{
			vertical = Orientation.Vertical == this.Group.Control.Orientation;
			largeIcons = Style.LargeIcons == this.Group.Style;
		}

		/// <summary>
		/// Scrolls back to the first item.
		/// </summary>
		internal void ResetScrollPosition()
		{
			this.firstItemIndex = 0;
			this.DirtyChildElements();
		}

		/// <summary>
		/// Returns the element that shows the item, or null when the item is not shown.
		/// </summary>
		internal ItemUIElement GetItemElement( Item item )
		{
			if ( null == this.itemAreaElement || !this.ChildElements.Contains( this.itemAreaElement ) )
				return null;

			foreach ( UIElement element in this.itemAreaElement.ChildElements )
			{
				ItemUIElement itemElement = element as ItemUIElement;

				if ( null != itemElement && itemElement.Item == item )
					return itemElement;
			}

			return null;
		}

		#endregion // Methods

		#region Base Class Overrides

		/// <summary>
		/// Resolves the group's appearance.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.Group.ResolveAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Places the header along the near edge and, while the group is selected, the item area in the rest, with
		/// a scroll button over it for each direction in which items are hidden. While the headers are hidden, the
		/// group navigation buttons take the bottom of the selected group.
		/// </summary>
		protected override void PositionChildElements()
		{
			Group group = this.Group;
			UltraListBar control = group.Control;
			Rectangle rect = this.Rect;
			bool vertical, largeIcons;

			this.SetupFlags( out vertical, out largeIcons );

			this.ChildElements.Clear();

			int headerExtent = this.GetMinimumHeight();

			if ( control.GroupHeadersVisible )
			{
				if ( null == this.headerElement )
				{
					this.headerElement = new GroupHeaderUIElement( this );
					this.headerElement.ElementClick += new EventHandler( this.OnHeaderClick );
				}

				this.headerElement.Text = group.Text;
				this.headerElement.Rect = vertical
					? new Rectangle( rect.X, rect.Y, rect.Width, headerExtent )
					: new Rectangle( rect.X, rect.Y, headerExtent, rect.Height );
				this.headerElement.DirtyChildElements( false );
				this.ChildElements.Add( this.headerElement );
			}

			if ( !group.Selected )
				return;

			Rectangle areaRect = vertical
				? new Rectangle( rect.X, rect.Y + headerExtent, rect.Width, rect.Height - headerExtent )
				: new Rectangle( rect.X + headerExtent, rect.Y, rect.Width - headerExtent, rect.Height );

			if ( !control.GroupHeadersVisible )
				areaRect.Height -= this.PositionNavigationButtons( areaRect );

			if ( areaRect.Width <= 0 || areaRect.Height <= 0 )
				return;

			if ( null == this.itemAreaElement )
				this.itemAreaElement = new GroupItemAreaUIElement( this );

			this.itemAreaElement.Rect = areaRect;
			this.itemAreaElement.DirtyChildElements( false );
			this.ChildElements.Add( this.itemAreaElement );

			// Lays out the items now, so that the first and last item indexes are known.
			this.lastItemIndex = group.Items.Count - 1;
			this.itemAreaElement.VerifyChildElements( false );

			Rectangle inner = this.itemAreaElement.RectInsideBorders;
			bool across = !vertical && largeIcons;
			int size = GroupUIElement.ScrollButtonSize;
			int margin = GroupUIElement.ScrollButtonMargin;

			if ( this.firstItemIndex > 0 )
			{
				if ( null == this.scrollBackElement )
					this.scrollBackElement = new ItemScrollButtonUIElement( this, false );

				this.scrollBackElement.Rect = across
					? new Rectangle( inner.Left + margin, inner.Bottom - size - margin, size, size )
					: new Rectangle( inner.Right - size - margin, inner.Top + margin, size, size );
				this.ChildElements.Add( this.scrollBackElement );
			}

			if ( this.lastItemIndex < group.Items.Count - 1 )
			{
				if ( null == this.scrollForwardElement )
					this.scrollForwardElement = new ItemScrollButtonUIElement( this, true );

				this.scrollForwardElement.Rect = new Rectangle( inner.Right - size - margin, inner.Bottom - size - margin, size, size );
				this.ChildElements.Add( this.scrollForwardElement );
			}
		}

		/// <summary>
		/// Shows the group context menu on a right click (unless the control's ShowContextMenus is off or it is
		/// in design mode); other presses go to the parent.
		/// </summary>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			UltraListBar control = this.Control as UltraListBar;

			if ( null != control && !control.IsDesignMode && control.ShowContextMenus && MouseButtons.Right == e.Button )
			{
				control.GetGroupContextMenu().Show( control, new Point( e.X, e.Y ) );
				return true;
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		#endregion // Base Class Overrides

		#region Private Methods

		/// <summary>
		/// Places the group navigation buttons along the bottom of <paramref name="areaRect"/> when there is a
		/// group before or after this one.
		/// </summary>
		/// <returns>The height the buttons take.</returns>
		private int PositionNavigationButtons( Rectangle areaRect )
		{
			GroupsCollection groups = this.Group.Control.Groups;
			int index = this.Group.Index;

			if ( groups.Count < 2 )
				return 0;

			int height = Math.Min( this.Group.Control.Font.Height + GroupUIElement.HeaderPadding, areaRect.Height );
			int half = areaRect.Width / 2;
			int top = areaRect.Bottom - height;

			if ( index > 0 )
			{
				if ( null == this.previousGroupElement )
				{
					this.previousGroupElement = new ButtonUIElement( this );
					this.previousGroupElement.ElementClick += new EventHandler( this.OnNavigationClick );
				}

				this.previousGroupElement.Text = groups[ index - 1 ].Text;
				this.previousGroupElement.Rect = new Rectangle( areaRect.X, top, half, height );
				this.ChildElements.Add( this.previousGroupElement );
			}

			if ( index < groups.Count - 1 )
			{
				if ( null == this.nextGroupElement )
				{
					this.nextGroupElement = new ButtonUIElement( this );
					this.nextGroupElement.ElementClick += new EventHandler( this.OnNavigationClick );
				}

				this.nextGroupElement.Text = groups[ index + 1 ].Text;
				this.nextGroupElement.Rect = new Rectangle( areaRect.X + half, top, areaRect.Width - half, height );
				this.ChildElements.Add( this.nextGroupElement );
			}

			return height;
		}

		/// <summary>
		/// A navigation button selects the group before or after this one.
		/// </summary>
		private void OnNavigationClick( object sender, EventArgs e )
		{
			int index = this.Group.Index + ( sender == this.previousGroupElement ? -1 : 1 );
			GroupsCollection groups = this.Group.Control.Groups;

			if ( index >= 0 && index < groups.Count )
				groups[ index ].Selected = true;
		}

		/// <summary>
		/// A click on the header selects the group.
		/// </summary>
		private void OnHeaderClick( object sender, EventArgs e )
		{
			this.Group.Selected = true;
		}

		#endregion // Private Methods
	}
}
