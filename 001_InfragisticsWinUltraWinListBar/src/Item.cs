#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents an item in a <see cref="Group"/> of the UltraListBar control.
	/// </summary>
	[Serializable()]
	public class Item : Infragistics.Shared.KeyedSubObjectBase
	{
		#region Private Members

		private string text = string.Empty;

		private int largeImageIndex = -1;
		private int smallImageIndex = -1;

		private AppearanceHolder appearanceHolder = null;

		/// <summary>
		/// Not streamed: the owning collection binds its items again through InitGroup.
		/// </summary>
		[NonSerialized()]
		private Group group = null;

		/// <summary>
		/// Set by the item's UI element on each appearance pass: true while the item is pressed with the
		/// mouse still over it.
		/// </summary>
		[NonSerialized()]
		private bool mouseInItemImage = false;

		[NonSerialized()]
		private bool mouseInItemText = false;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="Item"/> instance.
		/// </summary>
		public Item() : base()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="Item"/> instance.
		/// </summary>
		/// <param name="key">Unique identifier.</param>
		/// <param name="text">Text shown for the item.</param>
		public Item( string key, string text ) : base( key )
		{
			this.text = null != text ? text : string.Empty;
		}

		#endregion // Constructors

		#region Public Properties

		#region Text

		/// <summary>
		/// Returns or sets the text shown for the item.
		/// </summary>
		[ Localizable(true) ]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				if ( value == this.text )
					return;

				this.text = value;

				this.NotifyPropChange( PropertyIds.Text );
			}
		}

		/// <summary>
		/// Returns the text of the item.
		/// </summary>
		public override string ToString()
		{
			return this.Text;
		}

		#endregion // Text

		#region Group

		/// <summary>
		/// Returns the group the item belongs to, or null.
		/// </summary>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public Group Group
		{
			get { return this.group; }
		}

		/// <summary>
		/// Returns the index of the item in its group, or -1.
		/// </summary>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int Index
		{
			get { return null == this.group ? -1 : this.group.Items.IndexOf( this ); }
		}

		#endregion // Group

		#region Image Indexes

		/// <summary>
		/// Returns or sets the index of the item's image in the control's LargeImageList; -1 shows the default icon.
		/// </summary>
		[ DefaultValue(-1) ]
		public int LargeImageIndex
		{
			get
			{
				return this.largeImageIndex;
			}
			set
			{
				if ( value != this.largeImageIndex )
				{
					this.largeImageIndex = value;
					this.NotifyPropChange( PropertyIds.LargeImageIndex );
				}
			}
		}

		/// <summary>
		/// Returns or sets the index of the item's image in the control's SmallImageList; -1 shows the default icon.
		/// </summary>
		[ DefaultValue(-1) ]
		public int SmallImageIndex
		{
			get
			{
				return this.smallImageIndex;
			}
			set
			{
				if ( value != this.smallImageIndex )
				{
					this.smallImageIndex = value;
					this.NotifyPropChange( PropertyIds.SmallImageIndex );
				}
			}
		}

		#endregion // Image Indexes

		#region Appearance

		/// <summary>
		/// Returns or sets an object containing the item's own appearance attribute settings; they take
		/// priority over the group's and the control's item appearance.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.LinkAppearanceHolder( );

				return this.appearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.LinkAppearanceHolder( );
					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the Appearance property is set to a non-default setting.
		/// </summary>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		[ Browsable (false) ]
		public bool HasAppearance
		{
			get { return null != this.appearanceHolder && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if property value should be serialized.
		/// </summary>
		/// <returns>True, if property value should be serialized.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeAppearance()
		{
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		#endregion // Appearance

		#endregion // Public Properties

		#region Methods

		#region Rename

		/// <summary>
		/// Enters the item's text into edit mode. The item's group is selected and scrolled so the item shows.
		/// </summary>
		public void Rename()
		{
			if ( null == this.group || null == this.group.Control )
				return;

			UltraListBar control = this.group.Control;

			this.group.Selected = true;
			control.UIElement.VerifyChildElements( true );

			ItemUIElement element = this.group.UIElement.GetItemElement( this );

			if ( null == element )
			{
				// Scrolled out of view: bring it to the top of the group.
				this.group.UIElement.FirstItemIndex = this.Index;
				this.group.UIElement.DirtyChildElements( );
				control.UIElement.VerifyChildElements( true );

				element = this.group.UIElement.GetItemElement( this );

				if ( null == element )
					return;
			}

			// The editor covers the item's text.
			Rectangle rect = element.Rect;

			foreach ( UIElement child in element.ChildElements )
			{
				if ( child is ItemTextUIElement )
					rect = child.Rect;
			}

			control.EnterEditModeHelper( null, this, rect,
				Style.LargeIcons == this.group.Style ? HorizontalAlignment.Center : HorizontalAlignment.Left );
		}

		#endregion // Rename

		#region GetImage

		/// <summary>
		/// Returns the image for the group's current Style: the entry of the control's LargeImageList or
		/// SmallImageList at the item's index, or the control's default icon when there is none.
		/// </summary>
		internal Image GetImage()
		{
			if ( null == this.group || null == this.group.Control )
				return null;

			UltraListBar control = this.group.Control;

			if ( Style.SmallIcons == this.group.Style )
			{
				if ( null != control.SmallImageList && this.smallImageIndex >= 0 && this.smallImageIndex < control.SmallImageList.Images.Count )
					return control.SmallImageList.Images[ this.smallImageIndex ];

				return control.DefaultImageSmall;
			}

			if ( null != control.LargeImageList && this.largeImageIndex >= 0 && this.largeImageIndex < control.LargeImageList.Images.Count )
				return control.LargeImageList.Images[ this.largeImageIndex ];

			return control.DefaultImageLarge;
		}

		#endregion // GetImage

		#region ResolveAppearance

		/// <summary>
		/// Returns the composite item appearance: the item's own appearance, then the group's and the control's
		/// item appearance.
		/// </summary>
		/// <param name="appData">The object that will be filled in with the resolved values</param>
		/// <param name="requestedProps">Flag that contains all of the values to be resovled.
		/// Only those that have their flag cleared will receive the values and remaining flags will be untouched</param>
		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Appearance.MergeData( ref appData, ref requestedProps );
				if ( 0 == requestedProps )
					return;
			}

			// Needs an owning group with a control, like Group.ResolveItemAppearance.
			this.group.ResolveItemAppearance( ref appData, ref requestedProps );
		}

		#endregion // ResolveAppearance

		#endregion // Methods

		#region Internal Members

		/// <summary>
		/// True while the item is pressed with the mouse over its image.
		/// </summary>
		internal bool MouseInItemImage
		{
			get { return this.mouseInItemImage; }
			set { this.mouseInItemImage = value; }
		}

		/// <summary>
		/// True while the item is pressed with the mouse over its text.
		/// </summary>
		internal bool MouseInItemText
		{
			get { return this.mouseInItemText; }
			set { this.mouseInItemText = value; }
		}

		/// <summary>
		/// Binds the item to its group (or to none); after deserialization this also subscribes the appearance
		/// change handler again.
		/// </summary>
		internal void InitGroup( Group group )
		{
			this.group = group;

			if ( null != this.appearanceHolder )
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.LinkAppearanceHolder( );
			}
		}

		private void LinkAppearanceHolder()
		{
			if ( null != this.group && null != this.group.Control )
				this.appearanceHolder.Collection = this.group.Control.Appearances;
		}

		#endregion // Internal Members

		#region Base Class Overrides

		/// <summary>
		/// Passes on a change of the item's appearance.
		/// </summary>
		/// <param name="propChangeInfo">Object describing the change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.Appearance, propChangeInfo );
		}

		/// <summary>
		/// Lets go of the item's appearance, which may be shared through the control's Appearances.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.appearanceHolder )
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}
		}

		#endregion // Base Class Overrides
	}
}
