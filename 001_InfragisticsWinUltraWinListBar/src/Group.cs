#region Using directives

using System;


using System.ComponentModel.Design.Serialization;
using System.Reflection;

using Infragistics.Shared;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.Serialization;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents a group in the UltraListBar control.
	/// </summary>
	[Serializable()]
	[TypeConverter( typeof( Infragistics.Win.UltraWinListBar.Group.GroupTypeConverter ) )]
	public class Group : Infragistics.Shared.KeyedSubObjectBase, ISerializable, IDeserializationCallback
	{		
		#region Private Members

		/// <summary>
		/// Read once per process, so the default text follows the UI culture active when the type
		/// is first used; ShouldSerializeText compares against this same value.
		/// </summary>
		private static readonly string defaultGroupText = SR.GetString( "LDR_Group_defaultGroupText" );

		private string text = Group.defaultGroupText;

		#region CollectionsAndHelpers

		private ItemsCollection items = null;

		#endregion // CollectionsAndHelpers

		#region UI Elements

		/// <summary>
		/// Element corresponding to this group.
		/// </summary>
		private Infragistics.Win.UltraWinListBar.GroupUIElement uiElement = null;

		#endregion // UI Elements

		private UltraListBar owningControl = null;

		#region Style

		/// <summary>
		/// LargeIcons is the default that ShouldSerializeStyle and ResetStyle both assume; groups
		/// created through the owning control start from its DefaultStyle instead.
		/// </summary>
		private Style style = Style.LargeIcons;
		#endregion Style

		#region Appearance

		private AppearanceHolder appearanceHolder = null;
		private AppearanceHolder headerAppearanceHolder = null;
		private AppearanceHolder itemAppearanceHolder = null;

		#endregion Appearance

		/// <summary>
		/// Holds the selected state while the group has no owning control, either from the
		/// designer-generated bool constructor or from deserialization; InitControl applies it once
		/// an owner is attached.
		/// </summary>
		private bool selectedWhenSerialized = false;

		/// <summary>
		/// When true, CanBeModified is false and the Text and Style setters throw
		/// NotSupportedException.
		/// </summary>
		private bool inherited = false;
		#endregion // Private Members

		#region Constructors and destructors

		/// <summary>
		/// Initializes a new <see cref="Group"/> instance.
		/// </summary>
		public Group() : base()
		{
		}
		
		/// <summary>
		/// Initializes a new <see cref="Group"/> instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Group(bool selected) : base()
		{
			// Only recorded here; selection cannot take effect until InitControl runs with an
			// owner, because a group without one has no control to select it in.
			this.selectedWhenSerialized = selected;
		}

		/// <summary>
		/// Initializes a new <see cref="Group"/> instance.
		/// </summary>
		/// <param name="owningControl">Owner control.</param>		
		internal Group( UltraListBar owningControl ) : base( )
		{
			// The owner's DefaultStyle is read before the owner is stored, so a null owner keeps
			// the LargeIcons field default.
			if ( null != owningControl )
				this.style = owningControl.DefaultStyle;

			this.InternalSetOwningControl( owningControl );
		}


		/// <summary>
		/// Initializes a new <see cref="Group"/> instance.
		/// </summary>
		/// <param name="owningControl">Owner control.</param>
		/// <param name="key">Unique identifier.</param>
		internal Group( UltraListBar owningControl, string key ) : base( key )
		{
			if ( null != owningControl )
				this.style = owningControl.DefaultStyle;

			this.InternalSetOwningControl( owningControl );
		}
		#endregion // Constructors and destructors				

		#region Methods

		/// <summary>
		/// Enters the group to edit mode.
		/// </summary>
		public void Rename()
		{
			Control.EnterEditModeHelper( this, null, 
				this.UIElement.RectInsideBorders, HorizontalAlignment.Center );
		}
		#endregion // Methods

		#region Non-Public Methods
		/// <summary>
		/// Also makes the owner's Groups collection the primary collection; a null owner clears the
		/// stored owner but leaves PrimaryCollection unchanged.
		/// </summary>
		private void InternalSetOwningControl( UltraListBar owningControl )
		{
			this.owningControl = owningControl;

			if ( null != this.owningControl )
				this.PrimaryCollection = this.owningControl.Groups;
		}

		#endregion Non-Public Methods
	
		#region ISerializable implementation

		/// <summary>
		/// Initializes a new <see cref="Group"/> instance from serialized data.
		/// </summary>
		/// <param name="info">The serialized data.</param>
		/// <param name="context">The streaming context.</param>
		protected Group(SerializationInfo info, StreamingContext context)
		{
			// Entries are matched by name, so unknown names are ignored and missing ones keep
			// their field defaults, which lets data written without optional values still load.
			foreach(SerializationEntry entry in info)
			{
				switch(entry.Name)
				{
					case "Key":
						// This runs before any owner is attached, so no PrimaryCollection is set
						// yet when the key is assigned.
						this.Key = (string)entry.Value;
						break;
					case "Appearance":
						this.appearanceHolder = entry.Value as AppearanceHolder;
						break;
					case "HeaderAppearance":
						this.headerAppearanceHolder = entry.Value as AppearanceHolder;
						break;
					case "ItemAppearance":
						this.itemAppearanceHolder = entry.Value as AppearanceHolder;
						break;
					case "Text":
						this.text = (string)entry.Value;
						break;
					case "Selected":
						// Only the presence of "Selected" matters, because GetObjectData writes it
						// only when the value is true.
						this.selectedWhenSerialized = true;
						break;
					case "Style":
						// Style is stored as an int and cast back without validation, unlike the
						// Style setter, so an undefined number is kept as it is.
						this.style = (Style)((int)entry.Value);
						break;
					case "Items":
						// Holders and items restored here carry no change handlers;
						// IDeserializationCallback.OnDeserialization subscribes them afterward.
						this.items = (ItemsCollection)entry.Value;
						break;
				}
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only non-default values are written, which keeps the payload to the names the
			// deserializing constructor recognizes.
			if (this.ShouldSerializeKey())
				info.AddValue("Key", this.Key);



			if (this.ShouldSerializeText() )
				info.AddValue("Text", this.Text);



			if (this.Selected)
				info.AddValue("Selected", true);

			if (this.ShouldSerializeStyle() )
				info.AddValue("Style", (int)this.style);

			// appearance
			if( this.ShouldSerializeAppearance() )
				info.AddValue("Appearance", this.appearanceHolder);

			// item appearance
			if( this.ShouldSerializeItemAppearance() )
				info.AddValue("ItemAppearance", this.itemAppearanceHolder);

			// header appearance
			if( this.ShouldSerializeHeaderAppearance() )
				info.AddValue("HeaderAppearance", this.headerAppearanceHolder);



			if (this.ShouldSerializeItems())
				info.AddValue("Items", this.items);	

			// Runs last so a derived class appends its own values after the base entries and can
			// reuse none of their names.
			this.GetObjectData(info, context);
		}

		#endregion // ISerializable implementation

		#region InitControl

		/// <summary>
		/// Initializes the control.
		/// </summary>
        /// <param name="control">Owner control.</param>
		internal void InitControl( UltraListBar control )
		{
			// Must run first, because the holder and selection steps below read owningControl.
			this.InternalSetOwningControl( control );

			if ( null != this.items )
				this.items.InitGroup( this );

			if (this.owningControl != null)
			{
				if (this.appearanceHolder != null)
				{
					// Deserialized holders are not yet linked to any appearance collection; this
					// links them to the owner's Appearances.
					this.appearanceHolder.Collection = this.owningControl.Appearances;
				}

				if (this.itemAppearanceHolder != null)
				{
					this.itemAppearanceHolder.Collection = this.owningControl.Appearances;
				}

				if (this.headerAppearanceHolder != null)
				{
					this.headerAppearanceHolder.Collection = this.owningControl.Appearances;
				}
			}

			// Applied last, after the owner and items are set up, so SetSelectedGroup sees a fully
			// initialized group.
			if ( this.selectedWhenSerialized )
				if ( null != this.owningControl )
					this.owningControl.SetSelectedGroup( this );	
			
		}
		#endregion // InitControl

		#region ShouldSerialize

		/// <summary>
		/// Returns true if the object should be serialized.
		/// </summary>
        /// <returns>True, if property value should be serialized.</returns>
        internal bool ShouldSerialize()
		{
			// if any of the props isn't default then return true
			return this.ShouldSerializeKey() || 
				this.ShouldSerializeStyle() ||
				this.ShouldSerializeTag() ||
				this.ShouldSerializeText() ||
				this.ShouldSerializeItems() ||
				this.ShouldSerializeItemAppearance() ||
				this.ShouldSerializeHeaderAppearance() ||
				this.ShouldSerializeAppearance();
		}

		#endregion // ShouldSerialize

		#region Base Class Overrides

		#region OnDispose

		/// <summary>
		/// Called from within Dispose to allow release managed and unmanaged resources.
		/// </summary>
		protected override void OnDispose()
		{
			// dispose items
			if ( null != this.items )
			{
				// Unsubscribe before disposing so that change events raised during disposal do not
				// reach this group.
				this.items.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.items.Dispose();
				this.items = null;
			}

			if ( null != this.appearanceHolder )
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				// Reset rather than Dispose, because the appearance itself may be shared through
				// the control's Appearances collection.
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

			if ( null != this.itemAppearanceHolder )
			{
				this.itemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.itemAppearanceHolder.Reset();
				this.itemAppearanceHolder = null;
			}

			if ( null != this.headerAppearanceHolder )
			{
				this.headerAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.headerAppearanceHolder.Reset();
				this.headerAppearanceHolder = null;
			}
		}

		#endregion // OnDispose

		#region Index

		/// <summary>
		/// Returns the index of the item in its owning collection
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]	
		public int Index
		{
			get
			{
				// Returns -1 when the group has no owner; IndexOf may also return -1 if the group
				// is not in the owner's Groups.
				if (this.Control == null)
					return -1;

				return this.Control.Groups.IndexOf( this );
			}
		}

		#endregion //Index

		#region Items

		/// <summary>
		/// Returns a collection of items
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ItemsCollection Items
		{
			get
			{
				// Created lazily, so ShouldSerializeItems and OnDispose must tolerate a null
				// collection.
				if ( null == this.items )
				{
					this.items = new ItemsCollection( this );
					this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.items;
			}
		}


		/// <summary>
		/// Returns true if property value should be serialized.
		/// </summary>
		/// <returns>True, if property value should be serialized.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeItems()
		{
			return null != this.items && this.items.Count > 0;
		}


		/// <summary>
		/// Resets the Items property to its default contents
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetItems() 
		{ 
			// Inherited groups are left untouched silently, unlike the Text and Style setters,
			// which throw.
			if ( null != this.items && this.CanBeModified)
			{
				this.items.Clear();
				this.NotifyPropChange( PropertyIds.Items );
			}
		}


		#endregion //Items

		#region OnSubObjectPropChanged
		
		/// <summary>
		/// Invoked when a property of a sub object has been changed.
		/// </summary>
		/// <param name="propChangeInfo">Object describing the change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// Reading this.Items creates the collection if it is null, so every notification can
			// allocate an empty collection.
			if ( propChangeInfo.Source == this.Items )
				this.NotifyPropChange( PropertyIds.Items, propChangeInfo );
			else if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.Appearance, propChangeInfo );
			else if ( this.HasItemAppearance && propChangeInfo.Source == this.itemAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.ItemAppearance, propChangeInfo );
			else if ( this.HasHeaderAppearance && propChangeInfo.Source == this.headerAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.HeaderAppearance, propChangeInfo );


		}
		#endregion // OnSubObjectPropChanged

		#endregion // Base Class Overrides

		#region Public Properties

		#region Selected

		/// <summary>
		/// Returns or sets whether this group is selected
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]	
		public bool Selected
		{
			get
			{ 
				// Without an owner, the selected state is the stored flag; with one, the control's
				// SelectedGroup decides.
				return null == this.owningControl ? this.selectedWhenSerialized : this.owningControl.SelectedGroup == this;				
			}
			set
			{ 
				// only allow setting to true since we want only one selected group at any given time.
				if ( value && null != this.owningControl )
					this.owningControl.SetSelectedGroup( this );				
			}
		}
		#endregion // Selected

		#region ResolveAppearance

		/// <summary>
		/// Returns the composite item appearance from the various appearance objects.
		/// </summary>
        /// <param name="appData">The object that will be filled in with the resolved values</param>
        /// <param name="requestedProps">Flag that contains all of the values to be resovled. 
        /// Only those that have their flag cleared will receive the values and remaining flags will be untouched</param>
        public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// Appearance resolution walks group first, then control: MergeData fills only the
			// requested flags and clears them, and a result of 0 means nothing remains for the
			// control to supply.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Appearance.MergeData( ref appData, ref requestedProps );
				if ( 0 == requestedProps )
					return;
			}			

			// Needs an owning control; with no owner this line throws.
			this.Control.ResolveGroupAppearance( ref appData, ref requestedProps );

		}

		/// <summary>
		/// Returns the composite group header appearance from the various appearance objects.
		/// </summary>
        /// <param name="appData">The object that will be filled in with the resolved values</param>
        /// <param name="requestedProps">Flag that contains all of the values to be resovled. 
        /// Only those that have their flag cleared will receive the values and remaining flags will be untouched</param>
        public void ResolveHeaderAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if ( this.HasHeaderAppearance )
			{
				this.headerAppearanceHolder.Appearance.MergeData( ref appData, ref requestedProps );
				if ( 0 == requestedProps )
					return;
			}			

			this.Control.ResolveHeaderAppearance( ref appData, ref requestedProps );

		}


		/// <summary>
		/// Returns the composite item appearance from the various appearance objects.
		/// </summary>
        /// <param name="appData">The object that will be filled in with the resolved values</param>
        /// <param name="requestedProps">Flag that contains all of the values to be resovled.
        /// Only those that have their flag cleared will receive the values and remaining flags will be untouched</param>
        public void ResolveItemAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if ( this.HasItemAppearance )
			{
				this.itemAppearanceHolder.Appearance.MergeData( ref appData, ref requestedProps );
				if ( 0 == requestedProps )
					return;
			}			

			this.Control.ResolveItemAppearance( ref appData, ref requestedProps );

		}

		#endregion // ResolveAppearance

		#region Control

		/// <summary>
		/// Returns the control instance associated with this object
		/// </summary>
		[ Browsable(false) ]
		public UltraListBar Control
		{
			get
			{ 							
				return this.owningControl;
			}
		}
		#endregion // Control

		#region ItemsUIList

		internal int FirstItemIndex
		{
			get
			{
				// Reading this creates the UI element if needed, which requires an owning control.
				return this.UIElement.FirstItemIndex;
			}
		}

		internal int LastItemIndex
		{
			get
			{
				return this.UIElement.LastItemIndex;
			}
		}
		#endregion // ItemsUIList

		#region Text
		
		/// <summary>
		/// Returns or sets the text of the group.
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
				this.VerifyCanBeModified();

				// Uses string equality, so assigning an equal value raises no change notification.
				if ( value == this.text )
					return;

				this.text = value; 				

				this.NotifyPropChange( PropertyIds.Text );
			}
		}

		/// <summary>
		/// Returns true if property value should be serialized.
		/// </summary>
		/// <returns>True, if property value should be serialized.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeText()
		{
			return !Group.defaultGroupText.Equals( this.Text );
		}

		/// <summary>
		/// Resets the Text property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetText() 
		{ 
			this.Text = Group.defaultGroupText; 
		}



		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		/// <returns>Returns the string representation of the object.</returns>
		public override string ToString()
		{
			return this.Text;
		}

		#endregion //Text

		#region Style

		/// <summary>
		/// Returns or sets the display style of the group, see <see cref="Style"/> for more information.
		/// </summary>
		public Style Style
		{
			get 
			{ 
				return this.style; 
			}
			set
			{ 
				this.VerifyCanBeModified();

				if ( value != this.style )
				{
					// verify its a legal value
					//
					if ( !Enum.IsDefined( typeof(Style), value ) )
						throw new ArgumentException();

					this.style = value; 
				
					// The old scroll position may not fit the new layout, so it is reset.
					if (this.uiElement != null)
						this.uiElement.ResetScrollPosition();
				
					this.NotifyPropChange( PropertyIds.Style ); 
				}
			}
		}

		/// <summary>
		/// Returns true if property value should be serialized.
		/// </summary>
		/// <returns>True, if property value should be serialized.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeStyle()
		{
			return this.style != Style.LargeIcons;
		}

		/// <summary>
		/// Resets the Style property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetStyle() 
		{ 
			this.Style = Style.LargeIcons; 
		}
		#endregion // Style

		#region UIElement
		
		/// <summary>
		/// Returns the UI element associated with this group object
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]	
		[ Browsable(false) ]
		public GroupUIElement UIElement
		{
			get
			{ 
				// if the element doesnt already exist then create a new one
				if ( null == this.uiElement )
					this.uiElement = new GroupUIElement( this.owningControl.UIElement, this );

				return this.uiElement;
			}
		}
		#endregion // UIElement

		#region Appearance

		#region Group

		/// <summary>
		/// Returns or sets an object containing the group appearance attribute settings.
		/// </summary>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_Group_P_Appearance") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearanceHolder )
				{
					// With no owner this returns null and does not create a holder, so callers
					// must check for null before setting sub-properties.
					if ( null == this.Control )
						return null;

					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Relinked on every read, so a holder created before an owner existed picks up the
				// owner's Appearances later.
				if ( null != this.Control )
					this.appearanceHolder.Collection = this.Control.Appearances;
				
				return this.appearanceHolder.Appearance;
			}
			set
			{
				// Skips the work only when the holder already has exactly this appearance; a first
				// assignment always notifies.
				if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Control )
						this.appearanceHolder.Collection = this.Control.Appearances;

					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the Appearance property is set to a non-default setting.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns true if the value of the appearance property is not default and the property has not been resolved.</p>
		/// </remarks>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		[ Browsable (false) ]
		public bool HasAppearance
		{
			get
			{ 
				return null == this.appearanceHolder ? false : this.appearanceHolder.HasAppearance;
			}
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
		#endregion // Group

		#region ItemAppearance

		/// <summary>
		/// Returns or sets an object containing the item appearance attribute settings.
		/// </summary>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Visible) ]		
		public AppearanceBase ItemAppearance
		{
			get
			{
				if ( null == this.itemAppearanceHolder )
				{
					if ( null == this.Control )
						return null;

					this.itemAppearanceHolder = new AppearanceHolder( );
					this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( null != this.Control )
					this.itemAppearanceHolder.Collection = this.Control.Appearances;
				
				return this.itemAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.itemAppearanceHolder || !this.itemAppearanceHolder.HasAppearance ||
					value != this.itemAppearanceHolder.Appearance )
				{
					if ( null == this.itemAppearanceHolder )
					{
						this.itemAppearanceHolder = new AppearanceHolder( );
						this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Control )
						this.itemAppearanceHolder.Collection = this.Control.Appearances;
				
					this.itemAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.ItemAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the ItemAppearance property is set to a non-default setting.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns true if the value of the appearance property is not default and the property has not been resolved.</p>
		/// </remarks>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		[ Browsable (false) ]
		public bool HasItemAppearance
		{
			get
			{ 
				return null == this.itemAppearanceHolder ? false : this.itemAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if property value should be serialized.
		/// </summary>
		/// <returns>True, if property value should be serialized.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeItemAppearance()
		{
			return this.HasItemAppearance && this.itemAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ItemAppearance property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetItemAppearance() 
		{ 
			if ( this.HasItemAppearance )
			{
				this.itemAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.ItemAppearance );
			}

		}
		#endregion // ItemAppearance

		#region HeaderAppearance

		/// <summary>
		/// Returns or sets an object containing the group header appearance attribute settings.
		/// </summary>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_Group_P_HeaderAppearance") ]
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Visible) ]		
		public AppearanceBase HeaderAppearance
		{
			get
			{
				if ( null == this.headerAppearanceHolder )
				{
					if ( null == this.Control )
						return null;

					this.headerAppearanceHolder = new AppearanceHolder( );
					this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( null != this.Control )
					this.headerAppearanceHolder.Collection = this.Control.Appearances;
				
				return this.headerAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.headerAppearanceHolder || !this.headerAppearanceHolder.HasAppearance ||
					value != this.headerAppearanceHolder.Appearance )
				{
					if ( null == this.headerAppearanceHolder )
					{
						this.headerAppearanceHolder = new AppearanceHolder( );
						this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Control )
						this.headerAppearanceHolder.Collection = this.Control.Appearances;
				
					this.headerAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.HeaderAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the HeaderAppearance property is set to a non-default setting.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns true if the value of the appearance property is not default and the property has not been resolved.</p>
		/// </remarks>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		[ Browsable (false) ]
		public bool HasHeaderAppearance
		{
			get
			{ 
				return null == this.headerAppearanceHolder ? false : this.headerAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if property value should be serialized.
		/// </summary>
		/// <returns>True, if property value should be serialized.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeHeaderAppearance()
		{
            return this.HasHeaderAppearance && this.headerAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the HeaderAppearance property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetHeaderAppearance() 
		{ 
			if ( this.HasHeaderAppearance )
			{
				this.headerAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HeaderAppearance );
			}
		}
		#endregion // HeaderAppearance

		#endregion // Appearance			

		#endregion // Public Properties

		#region IDeserializationCallback implementation

		/// <summary>
		/// The deserializing constructor assigned fields directly, so the handlers that Items and
		/// the appearance setters would normally subscribe are added here, before the derived hook
		/// runs.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			// Since we are serializing the appearance objects we should make sure
			// that the change notifications are wired up after deserialization 
			//take care of appearance holders and add the missing delegates
			if (this.appearanceHolder != null)
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.headerAppearanceHolder != null)
				this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.itemAppearanceHolder != null)
				this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.items != null)
				this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.OnDeserialization(sender);
		}

		#endregion

		#region Virtual Methods

		/// <summary>
		/// Derived classes can override this to add
		/// additional values to the serialized data.
		/// </summary>  
		[SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter=true)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{

		}

		/// <summary>
		/// Derived classes can override this method to continue
		/// deserializing. 
		/// </summary>
		/// <param name="sender">The object that initiated the callback.</param>
		protected virtual void OnDeserialization(object sender)
		{
		}

		#endregion

		#region Internal Properties

		/// <summary>
		/// Property to determine if the group is inherited.
		/// </summary>
		internal bool Inherited
		{
			get { return this.inherited; }
			set { this.inherited = value; }
		}

		internal bool CanBeModified
		{
			get { return !this.Inherited; }
		}

		/// <summary>
		/// Verifies the if the group can be modified.
		/// </summary>
		/// <exception cref="System.NotSupportedException">is thrown if group is inherited</exception>
		protected internal void VerifyCanBeModified()
		{
			if (!this.CanBeModified)
				throw new NotSupportedException(SR.GetString("LE_CannotModifyInheritedObject"));
		}
		#endregion //Internal Properties

		#region GroupTypeConverter Internal Class
		
		/// <summary>
		/// Class for converting a <see cref="Group"/> object instance into executable code.
		/// </summary>
		public sealed class GroupTypeConverter : TypeConverter
		{
			/// <summary>
			/// Overridden. 
			/// </summary>
			/// <param name="context">
			/// A System.ComponentModel.ITypeDescriptorContext that provides a format context.
			/// </param>
			/// <param name="destinationType">
			///	A System.Type that represents the type to convert the value to.
			/// </param>
			/// <returns>Returns true if the destination type can be converted into another type.</returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				if( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
					return true;

				return base.CanConvertTo( context, destinationType );
			}
			

			/// <summary>
			/// Converts a given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context">A System.ComponentModel.ITypeDescriptorContext that provides a format context.</param>
			/// <param name="culture">The <see cref="System.Globalization.CultureInfo"/> to use as the current culture.</param>
			/// <param name="value">The <see cref="Object"/> to convert.</param>
			/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to.</param>
			/// <returns>The converted value.</returns>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				// Checked before the type test so that a null destinationType fails with
				// ArgumentNullException instead of reaching the base converter.
				if( destinationType == null )
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_0") );
		
				if( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) && value is Group )
				{
					Group group = (Group)value;

					ConstructorInfo ci;
					// Selected groups are generated with the bool constructor, so the designer can
					// restore selection through selectedWhenSerialized; other groups use the
					// parameterless constructor.
					if ( group.Selected )
						ci = value.GetType().GetConstructor( new Type[]{ typeof( bool ) } );					
					else
						ci = value.GetType().GetConstructor( new Type[0] );

					// If a derived type lacks the matching constructor, this falls back to the
					// base converter.
					if ( null != ci )
						if ( group.Selected )
							return new InstanceDescriptor( ci, new object[]{ group.Selected }, false );
						else
							return new InstanceDescriptor( ci, new object[0], false );
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
		}

		#endregion // GroupTypeConverter Internal Class
    }
}
