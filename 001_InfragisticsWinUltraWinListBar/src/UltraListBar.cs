using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinListBar.Serialization;


namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
    /// The UltraListBar class.  This is the main control that contains <see cref="Groups"/> which contain <see cref="Items"/>.
    /// The UltraListBar contains groups of items and allows you to arrange them either vertically 
    /// or horizontally. Within each group the items can be displayed either as small or large 
    /// icons. Each group can also be associated to an ImageList which will be used to display 
    /// the Icon for each item.
	/// </summary>
	/// <remarks>
	/// <p class="body">This class contains mostly properties that are related to the entire <see cref="UltraListBar"/>.
    /// More relevant functionality that is group related can be found in the <see cref="Group"/> class.  
    /// Included are the ability to set the orientation of the entire control, set the SmallImageList 
    /// and LargeImageList properties.  One of the forms of communication between this object and 
    /// other objects is sending a "prop change notification".  This is done via a method called 
    /// NotifyPropChange.  The PropertyIds enumeration holds a list of all the properties that you
    /// can reference.</p>
	/// </remarks>
    [Designer(typeof(Infragistics.Win.UltraWinListBar.UltraListBarDesigner))]
    [ToolboxBitmap(typeof(Infragistics.Win.UltraWinListBar.UltraListBar), "ToolboxBitmaps.CLR2.UltraListBar.bmp")]
    [DefaultEvent("ItemSelected")]
    [DefaultProperty("Groups")]
    [LocalizedDescription("LD_UltraListBar")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [UltraLicense("UltraListBar")]
    public class UltraListBar : UltraControlBase, IUltraLicensedComponent, ISupportInitialize, IImageListProvider
	{
		#region Private Variables

		private const int DEFAULT_SMALL_IMAGE_SIZE = 16;
        private const int DEFAULT_LARGE_IMAGE_SIZE = 32;


		private UltraLicense license = null;
		private UltraListBarUIElement mainElement = null;
		private GroupsCollection groups = null;
		private AppearancesCollection appearances = null;		
		private Group selectedGroup = null;
		private Orientation orientation = Orientation.Vertical;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
		private Style defaultStyle = Style.LargeIcons;
		private Icon  defaultIcon  = null;
		private ContextMenu ctxmenuGroup = null;
		private ContextMenu ctxmenuItem = null;
		private MenuItem miRemoveGroup = null;
		private MenuItem miLargeIcons  = null;
		private Item rightClickItem = null;
		private MenuItem miAddItem     = null;
		private MenuItem miAddGroup    = null;
		private Group groupBeingRenamed = null;
		private Item itemBeingRenamed = null;
		private TextBox textBox = null;
        private ImageList smallImageList = null;
		private ImageList largeImageList = null;
		private AppearanceHolder itemAppearanceHolder = null;
		private AppearanceHolder headerAppearanceHolder = null;
		private AppearanceHolder appearanceHolder = null;
		private Image  defaultImageLarge = null;
		private Image  defaultImageSmall = null;
		private bool   fontCreated = false;
		private bool   ignoreExitEditMode = false;
		private bool   groupHeadersVisible = true;
		private bool   showContextMenus = true;
        private event Infragistics.Win.UltraWinListBar.GroupEventHandler GroupSelectedEvent;
		private bool designModeBeginInitCalled = false;
		private bool isInitializing = false;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

        /// <summary>
        /// Event raised when the selected <see cref="Group"/> is changed.
        /// </summary>
        public event GroupEventHandler GroupSelected
        {
            add
            {
                this.GroupSelectedEvent += value;
            }
            remove
            {
                this.GroupSelectedEvent -= value;
            }
        }

        //since this disposableobject is a control we had to remove
        // it from the events because these fire for Control.

        /// <summary>
        /// Do not use.  Included to satisfy control requirements.
        /// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		new public event KeyPressEventHandler KeyPress
		{
			// The handlers are discarded, so subscribing to key events never receives callbacks.
			add { }
			remove { }
		}
 
        /// <summary>
        /// Do not use.  Included to satisfy control requirements.
        /// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		new public event KeyEventHandler KeyDown
		{
			add { }
			remove { }
		}
		
        /// <summary>
        /// Do not use.  Included to satisfy control requirements.
        /// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		new public event KeyEventHandler KeyUp
		{
			add { }
			remove { }
		}
		#endregion

		#region Events

		/// <summary>
		/// Event raised when an item has been selected (clicked).
		/// </summary>
		/// <seealso cref="GroupSelected"/>
        /// <seealso cref="ItemEventHandler"/>
		public event ItemEventHandler ItemSelected
        {
            add
            {
                this.ItemSelectedEvent += value;
            }
            remove
            {
                this.ItemSelectedEvent -= value;
            }
        }
        private event Infragistics.Win.UltraWinListBar.ItemEventHandler ItemSelectedEvent;

		/// <summary>
		/// Event that is raised before a standard context menu action 
		/// is performed.  For example adding or removing groups/items. 
		/// </summary>
		public event BeforeDefaultContextMenuClickEventHandler BeforeDefaultContextMenuClicked
        {
            add
            {
                this.BeforeDefaultContextMenuClickedEvent += value;
            }
            remove
            {
                this.BeforeDefaultContextMenuClickedEvent -= value;
            }
        }
        private event Infragistics.Win.UltraWinListBar.BeforeDefaultContextMenuClickEventHandler BeforeDefaultContextMenuClickedEvent;

		/// <summary>
		/// Event that is raised after a standard context menu action 
		/// is performed.  For example adding or removing groups/items. 
		/// </summary>
		public event AfterDefaultContextMenuClickEventHandler AfterDefaultContextMenuClicked
        {
            add
            {
                this.AfterDefaultContextMenuClickedEvent += value;
            }
            remove
            {
                this.AfterDefaultContextMenuClickedEvent -= value;
            }
        }
        private event Infragistics.Win.UltraWinListBar.AfterDefaultContextMenuClickEventHandler AfterDefaultContextMenuClickedEvent;

		#endregion // Events
        
        /// <summary>
        /// A protected property of type SubObjectPropChangeEventHandler that will 
        /// create a new event handler if it is null or return the current handler
        /// if it already exists.
        /// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get 
			{
				if(null == this.subObjectPropChangeHandler)
				{
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				}

				return this.subObjectPropChangeHandler;
			}
		}

		#region Constructor
        /// <summary>
        /// Instantiate an UltraListBar object
        /// </summary>
		public UltraListBar()
		{
			// check the license
			try
			{
				this.license = 
					System.ComponentModel.LicenseManager.Validate(
					typeof(UltraListBar), this) as Infragistics.Shared.UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
				// Suppress the exception so that we have graceful failure behavior.
				//
			}

			// initialize the component
			this.InitializeComponent();

			// Create main element
			this.mainElement = new UltraListBarUIElement( this );

			// initialize component memory variables
			this.InitializeMemberVariables();

			// SSP 3/25/02
			// Avoid flash when painting the control.
			//
			// --------------------------------------------------------------------
			base.TabStop = false;
			// With painting done by the control and double buffering off, ResizeRedraw repaints
			// the whole client area on every resize.
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.UserPaint, true );
			this.SetStyle( ControlStyles.ResizeRedraw, true );
			this.SetStyle( ControlStyles.Selectable, false );
			// VS.NET debug breaks when double buffering is turned on but 
			// there is an exe instead of dll host. The solution is 
			// to turn off double buffering.
			//
			// JJD 8/20/02
			//
			this.SetStyle( ControlStyles.OptimizedDoubleBuffer, false );
            //GJS This allows the control to raise the DoubleClick event.  
            this.SetStyle( ControlStyles.StandardClick, true );
            this.SetStyle( ControlStyles.StandardDoubleClick, true );
			// --------------------------------------------------------------------
        }
		#endregion //Constructor

		#region Private Properties

        // MRS 11/8/05 - BR07442
        // This is the interface implementation for when the ItemAppearance
        // specifies an Image.
        //
        ImageList IImageListProvider.ImageList
        {
            get
            {
                // Appearance images come from the small list when it has any images; otherwise the
                // large list is used, even when it is null.
                return (this.smallImageList != null && this.smallImageList.Images.Count > 0)
                    ? this.smallImageList : this.largeImageList;
            }
        }

		#endregion // Private Properties	



		#region Private Methods

		private void InitializeComponent() 
		{
		}

		internal void InitializeMemberVariables()
		{
		}

		// SSP 5/15/02 UWL12
		// Since we added internal TextBox to the internal controls collection, we need to
		// dispose of it as well when this control is being disposed.
		//
		/// <summary>
		/// Override the dispose method to perform additional cleanup as necessary.
		/// </summary>
		/// <param name="disposing">If true, the component is being deterministically disposed. If false, the component
		/// is being non-deterministically finalized.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Any pending rename is committed before teardown, while the text box and target
				// still exist.
				this.ExitEditMode( );

				// dispose the root element.
				//
				if ( null != this.mainElement )
				{
					this.mainElement.Dispose( );
					this.mainElement = null;
				}

				//release the default images
				//
				this.ClearDefaultImages();

                // dispose the license
				//
				if ( null != this.license )
				{
					this.license.Dispose();
					this.license = null;
				}

				// dispose the properties
				// 
				if (this.appearanceHolder != null)
				{
                    // Handlers are detached before Reset, so the reset raises no notifications
                    // into a control being disposed.
                    this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.appearanceHolder.Reset();
					this.appearanceHolder = null;
				}  

				if (this.itemAppearanceHolder != null)
				{
                    this.itemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.itemAppearanceHolder.Reset();
					this.itemAppearanceHolder = null;
				}  

				if (this.headerAppearanceHolder != null)
				{
                    this.headerAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.headerAppearanceHolder.Reset();
					this.headerAppearanceHolder = null;
				}

                //dispose the textbox
                if (null != this.textBox)
                {

                    this.textBox.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
                    this.textBox.Leave -= new System.EventHandler(this.textBox_Leave);
                    // The text box was added to Controls when it was created, so it is removed and
                    // disposed here explicitly.
                    this.Controls.Remove( this.textBox );
                    this.textBox.Dispose( );
                    this.textBox = null;
                }

				// dispose the context menus created on first right-click
				if ( null != this.ctxmenuGroup )
				{
					this.ctxmenuGroup.Dispose();
					this.ctxmenuGroup = null;
				}

				if ( null != this.ctxmenuItem )
				{
					this.ctxmenuItem.Dispose();
					this.ctxmenuItem = null;
				}
			}

			// call the base class
			//
			base.Dispose( disposing );
		}

		// JJD 8/19/02
		// Release the default images
		private void ClearDefaultImages()
		{
			if ( null != this.defaultImageLarge )
			{
				this.defaultImageLarge.Dispose();
				this.defaultImageLarge = null;
			}

			if ( null != this.defaultImageSmall )
			{
				this.defaultImageSmall.Dispose();
				this.defaultImageSmall = null;
			}
		}

		internal Image DefaultImageLarge
		{
			get
			{
				if ( null == this.defaultImageLarge )
				{
					// When no DefaultIcon is set, the embedded Default.ico at 32x32 is used;
					// otherwise the user icon is converted as is.
					if ( null == this.defaultIcon )
					{
						Stream ms = this.GetType().Module.Assembly.GetManifestResourceStream(this.GetType(), "Default.ico");
						if ( null != ms )
						{
							// JJD 8/19/02
							// Use the DEFAULT_LARGE_IMAGE_SIZE for our constructor
							Icon icon =  new Icon( ms, DEFAULT_LARGE_IMAGE_SIZE, DEFAULT_LARGE_IMAGE_SIZE );
							ms.Close();

							if ( null != icon )
							{
                                // The bitmap is cached and the Icon disposed; the cache is dropped
                                // in ClearDefaultImages when DefaultIcon changes or on Dispose.
                                this.defaultImageLarge = icon.ToBitmap();
								icon.Dispose();
							}
						}
					}
					else
					{
						// JJD 8/19/02
						// Use the defaultIcon streamed in from the designer
						this.defaultImageLarge = this.defaultIcon.ToBitmap();
					}
				}
				return this.defaultImageLarge;
			}
		}

		internal Image DefaultImageSmall
		{
			get
			{
				if ( null == this.defaultImageSmall )
				{
					Icon ico = null;

					if ( null == this.defaultIcon )
					{
						Stream ms = this.GetType().Module.Assembly.GetManifestResourceStream(this.GetType(), "Default.ico");
						if ( null != ms )
						{
							// JJD 8/19/02
							// Use the DEFAULT_SMALL_IMAGE_SIZE for our constructor
							ico = new Icon( ms, DEFAULT_SMALL_IMAGE_SIZE, DEFAULT_SMALL_IMAGE_SIZE );
							ms.Close();
						}
					}
					else
					{
						// JJD 8/19/02
						// Use the defaultIcon streamed in from the designer
						ico = new Icon( this.defaultIcon, DEFAULT_SMALL_IMAGE_SIZE, DEFAULT_SMALL_IMAGE_SIZE );
					}
					
					if ( null != ico )
					{
						this.defaultImageSmall = ico.ToBitmap();
						ico.Dispose();
					}
				}
				return this.defaultImageSmall;
			}
		}


		/// <summary>
		/// The order of resolution is the control Appearance first, then flat-mode or normal group
		/// back colour defaults, then the control BackgroundImage, then shared font and alignment
		/// defaults.
		/// </summary>
		internal void ResolveGroupAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{			
			if( this.HasAppearance )
			{
				this.appearanceHolder.Appearance.MergeData( ref appData, ref requestedProps );
			}

			// Each default applies only when the flag is still requested and no earlier appearance
			// supplied it. The flag is then cleared so later steps do not override it.
			if ( (AppearancePropFlags.BackColor & requestedProps)  != 0  &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
                // JJD 5/17/02 - UWLB23
				// Check for flat mode and if true use a different color
				//
				if ( this.UseFlatModeResolved )
					appData.BackColor = SystemColors.ControlLight;
				else
					appData.BackColor = SystemColors.ControlDark;
				requestedProps &= ~ AppearancePropFlags.BackColor;
			}

			if ((AppearancePropFlags.ImageBackground & requestedProps)  != 0  &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageBackground ) )
			{
				appData.ImageBackground = this.BackgroundImage;
				requestedProps ^= AppearancePropFlags.ImageBackground;
			}

			this.ResolveRemainingSettings( ref appData, ref requestedProps );
		}

		internal void ResolveHeaderAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{			
			// Get any properties we have
			if( this.HasHeaderAppearance )
			{
				this.headerAppearanceHolder.Appearance.MergeData( ref appData, ref requestedProps );
			}

			// JJD 8/14/02 - UWLB20, UWLB22
			// Turn off the ImageBackground flag if present
			requestedProps &= ~AppearancePropFlags.ImageBackground;
			requestedProps &= ~AppearancePropFlags.ImageBackgroundDisabled;
			
			if ( (AppearancePropFlags.BackColor & requestedProps)  != 0  &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appData.BackColor = SystemColors.Control;
				requestedProps &= ~ AppearancePropFlags.BackColor;
			}

			if( this.HasAppearance )
			{
				// HeaderAppearance is merged before the control Appearance, so header settings
				// take priority.
				this.appearanceHolder.Appearance.MergeData( ref appData, ref requestedProps );
			}

			this.ResolveRemainingSettings( ref appData, ref requestedProps );
		}

		internal void ResolveItemAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{	
			// First get any properties we have
			if( this.HasItemAppearance )
			{
				// ItemAppearance is merged before the control Appearance, so item settings take
				// priority.
				this.itemAppearanceHolder.Appearance.MergeData( ref appData, ref requestedProps ); 
			}
			
			if( this.HasAppearance )
			{
				this.appearanceHolder.Appearance.MergeData( ref appData, ref requestedProps ); 
			}

			if ( (AppearancePropFlags.BackColor & requestedProps)  != 0  &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appData.BackColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			
			if ( (AppearancePropFlags.ForeColorDisabled & requestedProps)  != 0  &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
			{
				appData.ForeColorDisabled = SystemColors.ControlLight;
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}

			if ( (AppearancePropFlags.TextHAlign & requestedProps)  != 0  &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				// Small-icon groups left-align item text and large-icon groups centre it. The
				// style of the selected group is used for all items.
				if (this.SelectedGroup.Style == Style.SmallIcons)
				{
                    appData.TextHAlign = HAlign.Left;
				}
				else
				{
					appData.TextHAlign = HAlign.Center;
				}				
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			if ((AppearancePropFlags.TextTrimming & requestedProps) != 0  &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextTrimming ) )
			{
				// JJD 8/15/02 UWLB10
				// We will disable trimming by default
				appData.TextTrimming = TextTrimming.None;
				requestedProps &= ~AppearancePropFlags.TextTrimming;
			}

			this.ResolveRemainingSettings(ref appData, ref requestedProps);
		}

		internal void ResolveRemainingSettings(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// JJD 8/19/02
			// Once the appData object is resolved return
			//
            if (requestedProps == (AppearancePropFlags)0)
            {
                return;
            }

            if ((AppearancePropFlags.ForeColor & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                appData.ForeColor = SystemColors.ControlText;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if ((AppearancePropFlags.ImageHAlign & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
            {
                appData.ImageHAlign = HAlign.Left;
                requestedProps ^= AppearancePropFlags.ImageHAlign;
            }

            if ((AppearancePropFlags.ImageVAlign & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
            {
                appData.ImageVAlign = VAlign.Middle;
                requestedProps ^= AppearancePropFlags.ImageVAlign;
            }

            if ((AppearancePropFlags.TextHAlign & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appData.TextHAlign = HAlign.Center;//No Default - VB thinks this the center. 
                requestedProps ^= AppearancePropFlags.TextHAlign;
            }

            if ((AppearancePropFlags.TextVAlign & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appData.TextVAlign = VAlign.Middle;//No Default - VB thinks this the middle. 
                requestedProps ^= AppearancePropFlags.TextVAlign;
            }

            if ((AppearancePropFlags.ImageBackgroundAlpha & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundAlpha))
            {
                appData.ImageBackgroundAlpha = Alpha.Transparent;
                requestedProps ^= AppearancePropFlags.ImageBackgroundAlpha;
            }

            if ((AppearancePropFlags.ImageBackgroundStyle & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundStyle))
            {
                appData.ImageBackgroundStyle = ImageBackgroundStyle.Centered;
                requestedProps ^= AppearancePropFlags.ImageBackgroundStyle;
            }

            // Unset font parts fall back one by one to the control's Font, so an appearance that
            // sets only Bold still takes the name and size from the control.
            if ((AppearancePropFlags.FontName & requestedProps) != 0 && 
                !appData.HasPropertyBeenSet(AppearancePropFlags.FontName))
            {
                appData.FontData.Name = this.Font.Name;
                requestedProps &= ~AppearancePropFlags.FontName;
            }

            if ((AppearancePropFlags.FontSize & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.FontSize))
            {
                appData.FontData.SizeInPoints = this.Font.SizeInPoints;
                requestedProps &= ~AppearancePropFlags.FontSize;
            }

            if ((AppearancePropFlags.FontBold & requestedProps) != 0  && 
                !appData.HasPropertyBeenSet(AppearancePropFlags.FontBold))
            {
                appData.FontData.Bold = this.Font.Bold ? DefaultableBoolean.True : DefaultableBoolean.False;
                requestedProps &= ~AppearancePropFlags.FontBold;
            }

            if ((AppearancePropFlags.FontItalic & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.FontItalic))
            {
                appData.FontData.Italic = this.Font.Italic ? DefaultableBoolean.True : DefaultableBoolean.False;
                requestedProps &= ~AppearancePropFlags.FontItalic;
            }

            if ((AppearancePropFlags.FontUnderline & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
            {
                appData.FontData.Underline = this.Font.Underline ? DefaultableBoolean.True : DefaultableBoolean.False;
                requestedProps &= ~AppearancePropFlags.FontUnderline;
            }

            if ((AppearancePropFlags.FontStrikeout & requestedProps) != 0  &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.FontStrikeout))
            {
                appData.FontData.Strikeout = this.Font.Strikeout ? DefaultableBoolean.True : DefaultableBoolean.False;
                requestedProps &= ~AppearancePropFlags.FontStrikeout;
            }
		}

		#endregion //Private Methods

		#region Overrides of Control Properties/Methods

        /// <summary>
        /// Overridden.  Dirties the child elements when a property changes.
        /// </summary>
		protected override void OnPropertyChanged( PropertyChangedEventArgs e )
		{
			// call the base class
			//
			base.OnPropertyChanged (e);

			// JJD 8/9/01
			// Reset the element's children since something changed
			//
			if ( this.Created )
				this.mainElement.DirtyChildElements( true );
		}

		/// <summary>
		/// Notifies associates of a sub object property change
		/// </summary>
		protected void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChangeInfo )
		{
			// Notifications are ignored until the handle is created; OnPropertyChanged also
			// dirties the layout only then.
			if ( this.Created )
			{
				PropertyIds propId;

				// determine the prop id
				if (propChangeInfo.Source == this.groups)
					propId = PropertyIds.Groups;
				else if ( propChangeInfo.Source == this.appearances )
					propId = PropertyIds.Appearances;
				else if ( this.HasAppearance && (this.appearanceHolder.RootAppearance == propChangeInfo.Source) )
					propId = PropertyIds.Appearance;
				else if ( this.HasHeaderAppearance && (this.headerAppearanceHolder.RootAppearance == propChangeInfo.Source ))
					propId = PropertyIds.HeaderAppearance;
				else if ( this.HasItemAppearance && (propChangeInfo.Source == this.itemAppearanceHolder.RootAppearance))
					propId = PropertyIds.ItemAppearance;
				else
				{
					// unknown object
					return;
				}

				// send notification
				base.NotifyPropChange( propId, propChangeInfo );
			}
		}		
        
        
		/// <summary>
		/// Overridden. Returns the control main element this object
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				return this.mainElement;
			}
		}

        /// <summary>
        /// Eement of type UltraListBarUIElement that represents the control.
        /// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public UltraListBarUIElement UIElement
		{
			get
			{
				return this.mainElement;
			}
		}



		/// <summary>
		/// Overridden. Hidden from the designer.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			
			set
			{
				base.Text = value;
			}

		}
		
		/// <summary>
		/// Read-only. Returns false always
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool TabStop
		{
			get
			{
				return false;
			}
			
			set
			{
				// Setting this always throws, so the control never joins the tab order.
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_5") );
			}
		}
		
		/// <summary>
		/// Read-only. Returns -1 always
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		new public int TabIndex
		{
			get
			{
				return -1;
			}
			
			set
			{
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_6") );
			}
		}
		
		/// <summary>
		/// Overridden. Returns or sets the backcolor
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			
			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Overridden. Returns or sets the foreground color
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			
			set
			{
				base.ForeColor = value;
			}
		}

		#endregion Overrides of Control Properties/Methods
		
		#region UltraListBar Properties
		
		#region Groups

        /// <summary>
        /// <p class="body">Returns/sets the groups collection.</p>.
        /// </summary>
		[ LocalizedDescription("LD_UltraListBar_P_Groups")]
		[ LocalizedCategory("LC_Data")]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		public GroupsCollection Groups
		{
			get
			{
				if (null == this.groups)
				{
					this.groups = new GroupsCollection( this );

					// hook up the sub object prop change notification
					this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.groups;
			}

			set
			{
				if ( this.groups != value )
				{
					GroupsCollection newGroups;
					// get a copy of the new collection to use. If new collection is owned 
					// by another control then we need to clone it.
					// 
					if ( null != value && null != value.Control && value.Control != this )
					{
						// clone a copy
						try 
						{
							Binder binder = new Binder();
                                
							newGroups = DisposableObject.CloneSerializableObject( value, binder ) as GroupsCollection;
						}
						catch
						{
						
							// JJD 10/20/03 UWL40
							// if there is a problem cloning, just assign the passed in
							// value instead.
							newGroups = value;
						}
					}
					else
					{
						// use it directly
						newGroups = value;
					}

					// unhook the event handler from the old one
					if (null != this.groups)
						this.groups.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					// store the collection
					this.groups = newGroups;

					// hook up the event handler
					if (null != this.groups)
					{
						this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						// InitControl rebinds the collection, which may be a directly assigned
						// instance, to this control.
						this.groups.InitControl(this);
					}

					// notify listeners
					this.NotifyPropChange( PropertyIds.Groups );
				}
			}
		}

		/// <summary>
		/// Returns true or false depending upon whether the groups should be serialized
		/// </summary>
		/// <returns></returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeGroups()
		{
			// JJD 11/21/02
			// Only return true if there is more than one group object. We will
			// always ensure there is at least one group object, so one is ok.
			//
			if ( this.Groups.Count > 1 )
				return true;

			if (this.Groups.Count == 1 && this.groups[0].ShouldSerialize())
				return true;

			return false;

		}

        /// <summary>
        /// <p class="body">Returns/sets the groups collection. Used for streaming the groups and does not need to be called by users.</p>.
        /// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never), 
		  Browsable(false),  
		  Obsolete("This property is no longer used for design time serialization", false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GroupsCollection GroupsStreamer
		{
			get 
			{
				// SSP 2/22/02
				// Swallow exceptions since VS.NET chokes at design time if an exception is thrown.
				// Added a try-catch.
				//
				try
				{
					// use cloning to make a copy of the mbv collection
					return DisposableObject.CloneSerializableObject(this.Groups , new Binder()) as GroupsCollection;
				}
				catch (Exception )
				{
				}
				return this.Groups;
			}

			set	
			{
				// SSP 2/22/02
				// Swallow exceptions since VS.NET chokes at design time if an exception is thrown.
				// Added a try-catch.
				//
				try
				{

					// The Groups setter clones again only when the value is owned by another
					// control. The fallback assigns the value unchanged.
					this.Groups = DisposableObject.CloneSerializableObject(value, new Binder()) as GroupsCollection;
				}
				catch (Exception )
				{
					this.Groups = value;
				}
			}
		}

		/// <summary>
		/// Returns true or false depending upon whether the groups streamer should be serialized
		/// </summary>
		/// <returns></returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeGroupsStreamer()
		{
			// SSP 11/7/02 UWL382
			// The Groups collection is serialized through the Groups property.
			//
			return false;
		}

        /// <summary>
        /// Resets to its original state.
        /// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetGroups()
		{
			// Nothing is done when the collection was never created, so a reset does not create an
			// empty collection.
			if (null != this.groups)
			{
				this.Groups.Clear();
				this.NotifyPropChange( PropertyIds.Groups );
			}
		}
		#endregion
		
		#region Appearances
        /// <summary>
        /// <p class="body">Returns the appearances collection.</p>.
        /// </summary>
		[ LocalizedDescription("LD_UltraListBar_P_Appearances"),
		  LocalizedCategory("LC_Appearance"),			
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]			  
		
		public AppearancesCollection Appearances
		{
			get
			{
				if ( null == this.appearances )
				{
					this.appearances = new AppearancesCollection( this );

					// hook up the sub object prop change notification
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearances;
			}
		}

		/// <summary>
		/// Returns true or false depending upon whether the appearances collection should be serialized
		/// </summary>
		/// <returns></returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeAppearances()
		{
			if (null != this.appearances)
			{
				if (this.appearances.Count > 0)
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Resets to it's default values or the default value from a parent object.
        /// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearances()
		{
			if (null == this.appearances)
				return;
			
			this.appearances.Clear();
			this.NotifyPropChange( PropertyIds.Appearances );
		}

		#endregion

		#region OnCreateControl

		/// <summary>
		/// Overridden. Makes sure at least one group exists and raises the group selection.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// At least one group must exist before the first selection event, so SelectedGroup is
			// not null for handlers.
			this.EnsureOneGroupExists();
			this.SelectedGroupChanged();
		}

		internal void EnsureOneGroupExists()
		{
			// This keeps the rule that the control always holds one group or more. It runs on
			// creation and after a context-menu removal.
			if (this.Groups.Count < 1)
				this.Groups.Add();
		}

		#endregion // OnCreateControl
		
		#region SelectedGroup
		//------------------------------------------------------------------------------------
        /// <summary>
        /// <p class="body">Returns the <see cref="Group"/> that was last clicked.</p>.
        /// </summary>
 		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
		public Group SelectedGroup
		{
			get
			{
				// With no explicit selection, the first group is returned but not stored, so it
				// tracks whatever is at index 0. Once a group has been set, that group is returned
				// even after others are added in front of it.
				if (null == this.selectedGroup && this.Groups.Count > 0)
				{
					// JJD 
					// Don't store the group in the selectedGroup member. We want
					// to you always get the first group only.
					return this.groups[0];
				}
					
				return this.selectedGroup;
			}
		}

		internal void SetSelectedGroup(Group group)
		{
			// Only groups owned by this control, or null, may be selected; null falls back to the
			// first group in SelectedGroup.
			if (null != group && group.Control != this)
			{
				throw new ArgumentException( SR.GetString("LE_ArgumentException_7") );
			}
            
			if (this.selectedGroup == group)
				return;

			// The previous group's element is dirtied before the switch, so it re-lays out as
			// unselected.
			if (null != this.selectedGroup)
				this.selectedGroup.UIElement.DirtyChildElements();
            
			this.selectedGroup = group;

			this.SelectedGroupChanged();
		}

		#endregion

		#region Orientation
		// JJD 8/8/01
		// Added Orientation and GroupHeadersVisible support
		/// <summary>
		/// <p class="body">Returns/sets the orientation of the entire <see cref="UltraListBar"/> control.  Values come from the <see cref="Orientation"/> enumeration.</p>
		/// </summary>
		[LocalizedDescription("LD_UltraListBar_P_Orientation")]
		[LocalizedCategory("LC_Appearance")]
		public Orientation Orientation
		{
			get
			{
				return this.orientation;
			}

			set
			{
				if (value != this.orientation)
				{
					// Values outside the Orientation enumeration are rejected even though the
					// enumeration is cast-compatible.
					if (!Enum.IsDefined(typeof(Orientation),value))
					{						
						throw new ArgumentException();
					}
					this.orientation = value;
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange( PropertyIds.Orientation );
				}
			}
		}
		#endregion
		
		#region GroupHeadersVisible
        /// <summary>
        /// <p class="body">Returns/sets whether or not the group headers appear or not.</p>.
        /// </summary>
		[LocalizedDescription("Returns/sets whether or not the control displays group headers.")]
		[LocalizedCategory("LC_Appearance")]
		public bool GroupHeadersVisible
		{
			get
			{
				return this.groupHeadersVisible;
			}

			set
			{
				if (value != this.groupHeadersVisible)
				{
					this.groupHeadersVisible = value;
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange( PropertyIds.GroupHeadersVisible );
				}
			}
		}

		#endregion

		#region Helper Methods for the Designer

		/// <summary>
		/// Ability to determine if the Orientation should be serialized.
		/// </summary>
		/// <returns>True if the orientation is not the default value.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public bool ShouldSerializeOrientation()
		{
			//better to hardcode this value since the constant might change from 0
			if (this.orientation != Orientation.Vertical)			
				return true;
			
			return false;
		}

		/// <summary>
		/// Ability to determine if the GroupHeadersVisible should be serialized.
		/// </summary>
		/// <returns>True if the group headers visible value is not the default value.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public bool ShouldSerializeGroupHeadersVisible()
		{
			//better to hardcode this value since the constant might change from 0
			if (!this.groupHeadersVisible)			
				return true;
			
			return false;
		}

		/// <summary>
		/// Resets the Orientation to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public void ResetOrientation()
		{
			if (Orientation.Vertical != this.orientation)
			{
				this.orientation = Orientation.Vertical;
				this.NotifyPropChange( PropertyIds.Orientation );
			}
		}

		/// <summary>
		/// Resets the GroupHeadersVisible to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public void ResetGroupHeadersVisible()
		{
			if (!this.groupHeadersVisible)
			{
				this.groupHeadersVisible = true;
				this.NotifyPropChange( PropertyIds.GroupHeadersVisible );
			}
		}
		#endregion

		#region ShowContextMenus

        /// <summary>
        /// <p class="body">Returns/sets whether the default ContextMenus should be displayed.</p>.
        /// </summary>
		[ LocalizedCategory("LC_Behavior"),
		  LocalizedDescription("LD_UltraListBar_P_ShowContextMenus") ]
		public bool ShowContextMenus
		{
			get
			{
				// SSP 12/14/02 UWL452
				// If an external context menu is assigned, return false from this 
				// ShowContextMenus property.
				//
				if ( ! this.DesignMode && null != this.ContextMenu )
					return false;

				// MRS 3/30/04 - .NET 2.0 Beta Compatibility
				if (!this.DesignMode && null != this.ContextMenuStrip)
					return false;

				return this.showContextMenus;
			}

			set
			{
				if (this.showContextMenus != value)
				{
					this.showContextMenus = value;

					this.NotifyPropChange( PropertyIds.ShowContextMenus );
				}
			}
		}

		#region HelperMethods

		/// <summary>
		/// Ability to determine if the ShowContextMenus should be serialized.
		/// </summary>
		/// <returns>True if the show context menus value is not the default value.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public bool ShouldSerializeShowContextMenus()
		{
			//better to hardcode this value since the constant might change to false
			if (!this.showContextMenus)			
				return true;
			
			return false;
		}

		/// <summary>
		/// Resets the ShowContextMenus to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public void ResetShowContextMenus()
		{
			if (!this.showContextMenus)
			{
				this.showContextMenus = true;
				this.NotifyPropChange( PropertyIds.ShowContextMenus );
			}
		}
		#endregion

		#endregion ShowContextMenus

		#region Helpers

		/// <summary>
		/// Overridden. Sizes the main element to the client area.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The root element always covers the client rectangle, so layout follows resizing.
			this.mainElement.Rect = this.ClientRectangle;
		}

		/// <summary>
		/// Private.  Called when the selected group has been changed.
		/// </summary>
		internal void SelectedGroupChanged() 
		{
            // Before the handle exists there is no layout and no GroupSelected event.
            // OnCreateControl calls this again once the control is created.
            if( !this.Created )
                return;

			// JJD 3/22/02
			// We need to set the dirty flag here
			this.mainElement.DirtyChildElements();

            this.OnGroupSelected(new GroupEventArgs( this.SelectedGroup ) );
        }


		/// <summary>
		/// Protected.  Called when the selected group has been changed.
		/// </summary>
		protected virtual void OnGroupSelected( GroupEventArgs e )
		{
            if (this.GroupSelectedEvent != null)
                this.GroupSelectedEvent(this, e);
		}

		/// <summary>
		/// Protected.  Called when the selected item has been changed.
		/// </summary>
        protected virtual void OnItemSelected(ItemEventArgs e)
        {
            if (this.ItemSelectedEvent != null)
                this.ItemSelectedEvent(this, e);
        }

		/// <summary>
		/// Protected.  Called when the default context menu click has occurred.
		/// </summary>
        protected virtual void OnAfterDefaultContextMenuClicked(AfterDefaultContextMenuClickArgs e)
        {
            if (this.AfterDefaultContextMenuClickedEvent != null)
                this.AfterDefaultContextMenuClickedEvent(this, e);
        }

		/// <summary>
		/// Protected.  Called when the default context menu is about to be clicked.
		/// </summary>
        protected virtual void OnBeforeDefaultContextMenuClicked(BeforeDefaultContextMenuClickArgs e)
        {
            if (this.BeforeDefaultContextMenuClickedEvent != null)
                this.BeforeDefaultContextMenuClickedEvent(this, e);
        }

		/// <summary>
		/// Private.  Called when the selected item has been changed.
		/// </summary>
        internal void SelectedItemChanged(Item item )
        {
            if (null != item)
                this.OnItemSelected(new ItemEventArgs( item ) );
        }

		#endregion

		#region Images and Imagelists

		/// <summary>
		/// Gets or sets the image list containing the icons associated with the items of a given group.
		/// </summary>
		// MRS 2/27/02
		[LocalizedDescription("LD_UltraListBar_P_SmallImageList")]
		[LocalizedCategory("LC_Appearance")]			
		public ImageList SmallImageList 
		{
			get
			{ 
				return this.smallImageList;
			}
			set
			{
				// MRS 2/27/02
				if (value != this.smallImageList)
				{
					this.smallImageList = value;

					if ( this.Created && null != this.mainElement)
						this.mainElement.DirtyChildElements( true );

					this.NotifyPropChange( PropertyIds.SmallImageList );
				}
			}
		}

        /// <summary>
        /// Ability to determine if the SmallImageList should be serialized.
        /// </summary>
        /// <returns>True if the small image list has been set to something other than null.</returns>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public bool ShouldSerializeSmallImageList()
		{
			// MRS 2/27/02
			return  null == this.smallImageList ? false : true;
		}

        /// <summary>
        /// Resets the SmallImageList to null.
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public void ResetSmallImageList()
		{
			// MRS 2/27/02
			if (null != this.smallImageList)
			{
				this.smallImageList = null;
				this.NotifyPropChange( PropertyIds.SmallImageList );
			}
		}
        

		/// <summary>
		/// Gets or sets the image list containing the icons associated with the items of a given group.
		/// </summary>
		// MRS 2/27/02
		[LocalizedDescription("LD_UltraListBar_P_LargeImageList")]
		[LocalizedCategory("LC_Appearance")]	
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ImageList LargeImageList 
		{
			get
			{ 
				return this.largeImageList;
			}
			set
			{
				// MRS 2/27/02
				if (value != this.largeImageList)
				{
					this.largeImageList = value;

					if ( this.Created && null != this.mainElement)
						this.mainElement.DirtyChildElements( true );

					this.NotifyPropChange( PropertyIds.LargeImageList );
				}
			}
		}


		#region Large ImageList

		/// <summary>
		/// Ability to determine if the LargeImageList should be serialized.
		/// </summary>
		/// <returns>True if the large image list has been set to something other than null.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public bool ShouldSerializeLargeImageList()
		{
			// MRS 2/27/02
			return  null == this.largeImageList ? false : true;
		}

		/// <summary>
		/// Resets the LargeImageList to null.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public void ResetLargeImageList()
		{
			// MRS 2/27/02
			if (null != this.largeImageList)
			{
				this.largeImageList = null;
				this.NotifyPropChange( PropertyIds.LargeImageList );
			}
		}
		#endregion

		#endregion

		#region Handle ContextMenus
		internal ContextMenu GetGroupContextMenu()
		{
			if (this.ctxmenuGroup == null)
			{
				this.ctxmenuGroup = new ContextMenu();

				// SSP 11/28/01
				// UWL37
				// Raise events prior to and after UI actions.
				//
				// -------------------------------------------------------------------
				this.ctxmenuGroup.Popup += new EventHandler( this.OnGroupContextMenuPopup );

                this.miAddGroup = new MenuItem(
                    SR.GetString("GroupContextMenuAddGroup"),
                    new System.EventHandler(this.OnAddGroupClick));
				
				this.ctxmenuGroup.MenuItems.Add( this.miAddGroup );

                this.miRemoveGroup = new MenuItem(
                    SR.GetString("GroupContextMenuRemoveGroup"),
                    new System.EventHandler(this.OnRemoveGroupClick));

				this.ctxmenuGroup.MenuItems.Add( this.miRemoveGroup );
				this.ctxmenuGroup.MenuItems.Add( new MenuItem( "-" ) );

                this.miAddItem = new MenuItem(
                    SR.GetString("GroupContextMenuAddItem"),
                    new System.EventHandler(this.OnAddItemClick));

				this.ctxmenuGroup.MenuItems.Add( this.miAddItem );
				this.ctxmenuGroup.MenuItems.Add( new MenuItem( "-" ) );

                this.miLargeIcons = new MenuItem(
                    SR.GetString("GroupContextMenuLargeIcons"),
                    new System.EventHandler(this.OnLargeIconsClick));
				// -------------------------------------------------------------------

				this.ctxmenuGroup.MenuItems.Add( this.miLargeIcons );
			}
			return this.ctxmenuGroup;
		}

		// SSP 11/28/01
		// UWL37
		// Raise events prior to and after UI actions.
		//
        private void OnGroupContextMenuPopup( object sender, EventArgs e )
        {
			// Removal is offered only when more than one group exists, so the last group cannot be
			// removed through the menu.
			this.miRemoveGroup.Enabled = ( null != this.SelectedGroup && this.Groups.Count > 1 );
			this.miLargeIcons.Checked  = ( Style.LargeIcons != this.SelectedGroup.Style ? false : true );
			
            // Captions are re-read on every popup so the menu follows the current UI culture, not
            // the culture in use when it was built.
            this.miRemoveGroup.Text = SR.GetString("GroupContextMenuRemoveGroup");
            this.miLargeIcons.Text = SR.GetString("GroupContextMenuLargeIcons");
            this.miAddItem.Text = SR.GetString("GroupContextMenuAddItem");
            this.miAddGroup.Text = SR.GetString("GroupContextMenuAddGroup");
        }

		private void OnAddGroupClick(object sender, System.EventArgs e)
		{
			// SSP 11/28/01
			// UWL37
			// Raise events prior to and after UI actions.
			//
			if ( this.FireBeforeDefaultContextMenuClickEvent( null, ContextMenuAction.AddGroup ) )
				return;

			Group newGroup = this.Groups.Add();

			this.FireAfterDefaultContextMenuClickEvent( newGroup, ContextMenuAction.AddGroup );
		}

		private void OnRemoveGroupClick(object sender, System.EventArgs e)
		{
			// SSP 11/28/01
			// UWL37
			// Raise events prior to and after UI actions.
			//
			if ( this.FireBeforeDefaultContextMenuClickEvent( this.SelectedGroup, ContextMenuAction.RemoveGroup ) )
				return;

            DialogResult ret =
                MessageBox.Show(SR.GetString("RemoveGroupDialogMessage", this.SelectedGroup.Text),
					SR.GetString("RemoveGroupDialogTitle"),
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Information);

			if ( DialogResult.Yes == ret )
			{
				// Removing the selected group can leave the collection empty, so a replacement
				// group is created right after.
				this.Groups.Remove( this.SelectedGroup );
				this.EnsureOneGroupExists();

				// SSP 11/28/01
				// UWL37
				// Raise events prior to and after UI actions.
				//
				this.FireAfterDefaultContextMenuClickEvent( null, ContextMenuAction.RemoveGroup );
			}
		}

		private void OnAddItemClick(object sender, System.EventArgs e)
		{
			// SSP 11/28/01
			// UWL37
			// Raise events prior to and after UI actions.
			//
			if ( this.FireBeforeDefaultContextMenuClickEvent( null, ContextMenuAction.AddItem ) )
				return;

			Item newItem = this.SelectedGroup.Items.Add();

			this.FireAfterDefaultContextMenuClickEvent( newItem, ContextMenuAction.AddItem );		
		}

		private void OnLargeIconsClick(object sender, System.EventArgs e)
		{
			// SSP 11/28/01
			// UWL37
			// Raise events prior to and after UI actions.
			//
			if ( this.FireBeforeDefaultContextMenuClickEvent( this.SelectedGroup, ContextMenuAction.LargeIcons ) )
				return;

			if (null != this.SelectedGroup)
			{

				// The menu item's Checked state, set at popup, decides the toggle: when checked
				// the group goes to small icons, otherwise to large.
				if (this.miLargeIcons.Checked)
					this.SelectedGroup.Style = Style.SmallIcons;
				else
					this.SelectedGroup.Style = Style.LargeIcons;

				this.SelectedGroup.UIElement.DirtyChildElements();
			}

			// SSP 11/28/01
			// UWL37
			// Raise events prior to and after UI actions.
			//
			this.FireAfterDefaultContextMenuClickEvent( this.SelectedGroup, ContextMenuAction.LargeIcons );		
		}

		internal ContextMenu GetItemContextMenu(Item item)
		{
			// The item under the cursor is stored on each request, because the single shared
			// menu's handler reads it later.
			this.rightClickItem = item;
			if (this.ctxmenuItem == null)
			{
				this.ctxmenuItem = new ContextMenu();

				// SSP 11/28/01
				// UWL37
				// Raise events prior to and after UI actions.
				//
                MenuItem miRemoveItem = new MenuItem(
                    SR.GetString("ItemContextMenuRemoveItem"),
                    new System.EventHandler(this.OnRemoveItemClick));

				this.ctxmenuItem.MenuItems.Add( miRemoveItem );
			}
			return this.ctxmenuItem;
		}

		private void OnRemoveItemClick(object sender, System.EventArgs e)
		{
			// SSP 11/28/01
			// UWL37
			// Raise events prior to and after UI actions.
			//
			if ( this.FireBeforeDefaultContextMenuClickEvent( this.rightClickItem, ContextMenuAction.RemoveItem ) )
				return;

            DialogResult ret =
                MessageBox.Show(SR.GetString("RemoveItemDialogMessage", this.rightClickItem.Text),
					SR.GetString("RemoveItemDialogTitle"),
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Information);

			if ( DialogResult.Yes == ret )
			{
				// The item is removed from the selected group's Items, so this relies on the
				// right-clicked item belonging to the selected group.
				this.SelectedGroup.Items.Remove(this.rightClickItem);

				// SSP 11/28/01
				// UWL37
				// Raise events prior to and after UI actions.
				//
				this.FireAfterDefaultContextMenuClickEvent( null, ContextMenuAction.RemoveItem );
			}
		}
		#endregion
	
		#region Appearances
        
		// JJD 8/8/01
		// Added ItemAppearance  and HeaderAppearance
		
		#region ItemAppearance
		/// <summary>
        /// Gets or sets default attributes for <see cref="Item"/>s in an <see cref="UltraListBar"/> control. This property would be read-only, but has to have a setter to accomodate streaming.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraListBar_P_ItemAppearance")]
		[LocalizedCategory("LC_Appearance")]	
		public AppearanceBase ItemAppearance
		{
			get
			{
				if ( null == this.itemAppearanceHolder )
				{
					// The holder is created lazily and hooked up once. Reading the property
					// creates it but does not count as having an appearance until HasAppearance is
					// true.
					this.itemAppearanceHolder = new AppearanceHolder();

					// hook up the prop change notifications
					this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the Appearances collection on every access, so
				// appearances named in that collection resolve.
				this.itemAppearanceHolder.Collection = this.Appearances;

				// JJD 8/8/01
				// Use the appearance and not the root since the purpose is to give 
				// the user a startion appearance object to serialize with. The 
				// Item Appearance is just an existing appearance.
				//
				return itemAppearanceHolder.Appearance; 
			}
			set
			{
				// Assignment goes through when there is no holder yet, when the holder has no
				// appearance, or when the value differs from the current one. This avoids a change
				// notification when the same object is assigned again.
				if ( null == this.itemAppearanceHolder || 
					 !this.itemAppearanceHolder.HasAppearance ||
					  value != this.itemAppearanceHolder.Appearance )
				{
					if ( null == this.itemAppearanceHolder )
					{
						this.itemAppearanceHolder = new AppearanceHolder();

						// hook up the prop change notifications
						this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.itemAppearanceHolder.Collection = this.Appearances;
					this.itemAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ItemAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true or false depending upon whether the ItemAppearance has been set yet
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasItemAppearance
		{
			get
			{
				return null != this.itemAppearanceHolder && 
					   this.itemAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true or false depending upon whether the appearance creator should be serialized
		/// </summary>
		/// <returns>Whether the appearance should be serialized</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public bool ShouldSerializeItemAppearance()
		{
			return ( this.HasItemAppearance &&
					 this.itemAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// resets the appearance creator to its default value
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
		#endregion

		#region HeaderAppearance

        /// <summary>
        /// Gets or sets default attributes for <see cref="GroupHeader"/> in a ListBar control. This property would be read-only, but has to have a setter to accomodate streaming.
        /// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraListBar_P_HeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]	
		public AppearanceBase HeaderAppearance
		{
			get
			{
				if ( null == this.headerAppearanceHolder )
				{
					this.headerAppearanceHolder = new AppearanceHolder();
					
					// hook up the prop change notifications
					this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.headerAppearanceHolder.Collection = this.Appearances;

				// JJD 8/8/01
				// Use the appearance and not the root since the purpose is to give 
				// the user a startion appearance object to serialize with. The 
				// Item Appearance is just an existing appearance.
				//
				return this.headerAppearanceHolder.Appearance; 
			}
			set
			{
				if ( null == this.headerAppearanceHolder || 
					 !this.headerAppearanceHolder.HasAppearance ||
					  value != this.headerAppearanceHolder.Appearance )
				{
					if ( null == this.headerAppearanceHolder )
					{
						this.headerAppearanceHolder = new AppearanceHolder();
						
						// hook up the prop change notifications
						this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.headerAppearanceHolder.Collection = this.Appearances;
					this.headerAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.HeaderAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true or false depending upon whether the HeaderAppearance has been set yet
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasHeaderAppearance
		{
			get
			{
				return null != this.headerAppearanceHolder &&
					   this.headerAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true or false depending upon whether the appearance creator should be serialized
		/// </summary>
		/// <returns>Whether the appearance should be serialized</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public bool ShouldSerializeHeaderAppearance()
		{
			return ( this.HasHeaderAppearance &&
					 this.headerAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// resets the appearance creator to its default value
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

		#endregion

		#region Appearance

        /// <summary>
        /// Gets or sets default attributes used to draw the <see cref="UltraListBar"/> control. This property would be read-only, but has to have a setter to accomodate streaming.
        /// </summary>
		// MRS 2/27/02
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		[
		LocalizedDescription("LD_UltraListBar_P_Appearance"),
		LocalizedCategory("LC_Appearance")
		]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();

					// hook up the prop change notifications
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				
				this.appearanceHolder.Collection = Appearances;

				// JJD 8/8/01
				// Use the appearance and not the root since the purpose is to give 
				// the user a startion appearance object to serialize with. The 
				// Item Appearance is just an existing appearance.
				//
				return this.appearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.appearanceHolder || 
					 !this.appearanceHolder.HasAppearance ||
					  value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();

						// hook up the prop change notifications
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
				
					this.appearanceHolder.Collection = Appearances;
					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true or false depending upon whether the Appearance has been set yet
		/// </summary>
		// JJD 10/25/01
		// Added get_HasAppearance
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public bool HasAppearance
		{
			get
			{
				return null != this.appearanceHolder && 
					   this.appearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true or false depending upon whether the appearance creator should be serialized
		/// </summary>
		/// <returns>Whether the appearance should be serialized</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ] 
		public bool ShouldSerializeAppearance()
		{
			// 2003-02-10 JJD UWL27 
			// Only serialize if we have an appearance and it has property values set
			return ( this.HasAppearance &&
					 this.appearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// resets the appearance creator to its default value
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
		#endregion
		#endregion

		#region DefaultIcon
		// JJD 8/5/01
		// Removed the UltraEditor Icon designer
		// Added attributes of type LocalizedDescription & LocalizedCategory
		[LocalizedDescription("LD_UltraListBar_P_DefaultIcon")]
		[LocalizedCategory("LC_Appearance")]	
		[DefaultValue( (string)null ) ]
		public Icon DefaultIcon
		{
			get
			{
				return this.defaultIcon;
			}
			set
			{
				if ( value != this.defaultIcon )
				{
					// Cached bitmaps were built from the old icon, so they are thrown out and
					// rebuilt lazily on the next request.
					this.defaultIcon = value;

					// Throw out the previous
					this.ClearDefaultImages();

					// Dirty the elements to draw with the new default icon
					this.mainElement.DirtyChildElements();
					this.NotifyPropChange( PropertyIds.DefaultIcon );
				}
			}
		}
		#endregion
		
		#region Edit Mode

		private TextBox TextBox
		{
			get
			{
				if ( null == this.textBox)
				{
					this.textBox = new TextBox();
					this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					this.textBox.Name = "TextBox";

					this.textBox.KeyDown		+= new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
					this.textBox.Leave			+= new System.EventHandler(this.textBox_Leave);

					this.Controls.Add( this.textBox );
				}

				return this.textBox;
			}
		}

		internal void EnterEditModeHelper(Group group, Item item, Rectangle rect, HorizontalAlignment align)
		{
			// Exit edit mode before setting up edit mode for this
			this.ExitEditMode();
			
			// MRS 2/09/04 - Handshaking
			// Verify the element before edit mode prior to doing anything.
			if (null != this.UIElement)
				this.UIElement.VerifyChildElements(true);

			// Set up the editting vars etc
			if ( null != group )
			{
				this.groupBeingRenamed = group;

				this.TextBox.Text = groupBeingRenamed.Text;

				// An empty caption or a slot narrower than 25 pixels still gets a 25-pixel-wide
				// box, so there is room to type. A 10x18 rectangle gives a 25x18 box; a 60x18
				// rectangle is used as is.
				if ( (groupBeingRenamed.Text == string.Empty) ||
					 (rect.Size.Width < 25))
				{
					Size size = new Size( 25, rect.Size.Height );
					this.TextBox.Size = size;
				}
				else
				{					
					this.TextBox.Size = rect.Size;
				}
			}
			else
			{
				this.itemBeingRenamed = item;

				this.TextBox.Text = itemBeingRenamed.Text;

				if ( (itemBeingRenamed.Text == string.Empty)  ||
				   	 (rect.Size.Width < 25)  )
				{
					Size size = new Size( 25, rect.Size.Height );
					this.TextBox.Size = size;
				}
				else
				{					
					this.TextBox.Size = rect.Size;
				}
			}

			this.TextBox.Location = rect.Location;

			// The flag is raised only around the TextAlign assignment, because changing TextAlign
			// on a shown TextBox can make it lose focus and raise Leave. That would call
			// ExitEditMode and clear the group or item just stored above. The finally block lowers
			// the flag even if the assignment throws, so later real exits are not swallowed.
			try
			{
				// 9/21/04 JJD
				// Ignore OnExit call since it would call exit mode and that
				// would blow away the input field we are setting up.
				// Note we need to call ExitEditMode above just in case
				// it has not been called yet.
				// 
				this.ignoreExitEditMode = true;
				
				this.TextBox.TextAlign = align;
			}
			finally
			{
				this.ignoreExitEditMode = false;
			}

			// Only the six font flags are requested, so the header or item chain resolves just the
			// font for the editor. Colours and alignment stay at TextBox defaults.
			AppearanceData appData = new AppearanceData();
			// JJD 9/21/04
			// Only the font settings are resolved for the text box
			AppearancePropFlags flags =	AppearancePropFlags.FontName |
				AppearancePropFlags.FontSize |
				AppearancePropFlags.FontBold |
				AppearancePropFlags.FontItalic |
				AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout;

			if(null != group)
				group.ResolveHeaderAppearance( ref appData,  ref flags);
			else
				item.ResolveAppearance( ref appData,  ref flags);

			Font curFont  = this.Font;
			Font newFont  = appData.CreateFont(this.Font);
			// fontCreated records that the font belongs to this control and must be disposed in
			// ExitEditMode. When appearance yields no font, the control's own Font is reused and
			// must never be disposed here.
			this.fontCreated = ( null != newFont ? true : false );
			if (null == newFont)
				newFont = curFont;			

			this.TextBox.Font = newFont;

			this.TextBox.Show();

			// A SecurityException from focusing is swallowed, so partial-trust hosts still show
			// the editor, only without focus.
			try
			{
                if (DisposableObject.HasSamePublicKey(this.GetType()))
                    ListBarUtilities.FocusControl(this.TextBox);
                else
				this.TextBox.Focus();
			}
			catch(System.Security.SecurityException)
			{
			}
		}
		
		private FontStyle FontStyleFromAppearance(AppearanceData appearance)
		{
			FontStyle fs = FontStyle.Regular;
			if (appearance.FontData.Bold == DefaultableBoolean.True)
				fs |= FontStyle.Bold;
			if (appearance.FontData.Italic == DefaultableBoolean.True)
				fs |= FontStyle.Italic;
			if (appearance.FontData.Underline == DefaultableBoolean.True)
				fs |= FontStyle.Underline;
			if (appearance.FontData.Strikeout == DefaultableBoolean.True)
				fs |= FontStyle.Strikeout;
			return fs;
		}

        /// <summary>
        /// Exits edit mode.
        /// </summary>
		public void ExitEditMode()
		{
			// call the other overload
			this.ExitEditMode(false);
		}

        /// <summary>
        /// Exits edit mode with the option of canceling the change.
        /// </summary>
		public void ExitEditMode(bool cancelChanges)
		{      
			// SSP 9/21/04
			// Added the if block.
			//
			if ( this.ignoreExitEditMode )
				return;
			
			// groupBeingRenamed wins when both are set; the else branch is only reached for item
			// renames.
			if ( null != this.groupBeingRenamed )
			{
				if ( !cancelChanges )
				{
					// update the group's text
					this.groupBeingRenamed.Text = this.TextBox.Text;
				}
				
				this.groupBeingRenamed = null;
			}
			else if ( null != this.itemBeingRenamed )
			{
				if ( !cancelChanges )
				{
					// update the item's text
					this.itemBeingRenamed.Text = this.TextBox.Text;
				}

				this.itemBeingRenamed = null;
			}


			// Hide the text box control
			this.TextBox.Hide();

			// The TextBox is switched to Control.DefaultFont before the old font is disposed, so
			// it never holds a disposed Font.
			if (this.fontCreated == true  &&
				null != this.TextBox.Font)
			{
				this.fontCreated = false;

				Font oldFont			  = this.TextBox.Font;

				this.TextBox.Font		  = Control.DefaultFont;

				oldFont.Dispose();


			}
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				this.ExitEditMode(true);
			}
			else if (e.KeyCode == Keys.Enter)
			{
				this.ExitEditMode();
			}
		}

		private void textBox_Leave(object sender, EventArgs e)
		{
			this.ExitEditMode();
		}
		#endregion
		
		#region Style

		[ DefaultValue( Style.LargeIcons ) ]
		[LocalizedCategory("LC_Appearance")]	
		[LocalizedDescription("LD_UltraListBar_P_DefaultStyle")]
		public Style DefaultStyle
		{
			get
			{
				return this.defaultStyle;
			}
			set
			{
				if (value != this.defaultStyle)
				{
					// Undefined Style values are rejected; an unchanged value returns early
					// without validation.
					if (!Enum.IsDefined(typeof(Style), value))
					{
						throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_8"));
					}
					
					this.defaultStyle = value;

					this.NotifyPropChange( PropertyIds.DefaultStyle );
				}
			}
		}

		#endregion

		#region Border Style

		[ LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraListBar_P_BorderStyle")
		]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if (value != this.borderStyle)
				{
					if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
					{
						throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_9"));
					}
					
					this.borderStyle = value;

					if(this.Created)
						this.mainElement.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.BorderStyle );
				}
			}
		}

		internal UIElementButtonStyle ItemButtonStyleResolved
		{
			get 
			{
				// Flat mode uses borderless item buttons and 3D buttons otherwise; DrawUtility
				// then adjusts the style for the element, for example for themes.
				UIElementButtonStyle style = this.UseFlatModeResolved ? 
					UIElementButtonStyle.FlatBorderless : UIElementButtonStyle.Button3D;


				return DrawUtility.AdjustedButtonStyle( style, this.ControlUIElement );
			}
		}

		internal UIElementButtonStyle GroupButtonStyleResolved
		{
			get
			{
				return DrawUtility.AdjustedButtonStyle( UIElementButtonStyle.FlatBorderlessOverThemed, this.ControlUIElement );
			}
		}

        /// <summary>
        /// Ability to determine if the BorderStyle should be serialized.
        /// </summary>
        /// <returns>True if the BorderStyle is anything other than the default value.</returns>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeBorderStyle()
		{
			//better to hardcode this value since the constant might change from 0
			if (this.borderStyle != 0)			
				return true;
			
			return false;
		}

        /// <summary>
        /// Resets BorderStyle to the default value or the default inherited value from the object resting on this object.
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBorderStyle()
		{
			if (this.BorderStyle != UIElementBorderStyle.Default)
			{
                // The public setter already raises the BorderStyle notification, so this reset
                // raises it twice.
                this.BorderStyle = UIElementBorderStyle.Default;
				this.NotifyPropChange( PropertyIds.BorderStyle );
			}
		}
		#endregion

		#endregion // UltraListBar Properties

		#region About

		/// <summary>
		/// Displays the About dialog at design time.
		/// </summary>
		[LocalizedCategory("LC_Design")]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(AboutDialogEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_UltraListBar_P_About")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DesignOnly(true)]
		public object About
		{
			get
			{
				return null;
			}
		}

		#endregion // About

		#region IUltraLicensedComponent Members

		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License
		{
			get{ return this.license; }
		}
		#endregion

		#region	BeginInit/EndInit for supporting initialization using OM
		/// <summary>
		/// Called at begining of initialization using object model.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.BeginInit()
		{
			// At design time the flag is set once, which marks every group loaded so far as
			// inherited.
			if ( this.DesignMode )
				this.DesignModeBeginInitCalled = true;
			

			// IsInitializing stays true from BeginInit until EndInit.
			this.isInitializing = true;
			this.OnBeginInit( );
		}
		
		/// <summary>
		/// End of initialization using object model.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.EndInit()
		{
			this.isInitializing = false;
			this.OnEndInit( );
		}

		/// <summary>
		/// Called at the start of initialization using object model.
		/// </summary>
		protected virtual void OnBeginInit( )
		{
		}

		/// <summary>
		/// Called at the end of initialization using object model.
		/// </summary>
		protected virtual void OnEndInit( )
		{
		}
		#endregion

		#region DefaultSize
        
        /// <summary>
        /// Returns the default size of the control.
        /// </summary>
        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                // A new control is 120x256 pixels.
                return new System.Drawing.Size(120, 256);
            }
        }
        #endregion
	
		#region BackgroundImage

		/// <summary>
		/// Returns/sets the background image. Note: this property is not exposed
		/// through the designer
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }

            set
            {
                base.BackgroundImage = value;
            }
        }
		#endregion BackgroundImage
		
		#region IsPointDesignTimeActive

        // SSP 7/17/03 UWL15
        // Overrode IsPointDesignTimeActive method of the base UltraControlBase to return true
        // if the point is over an element that could activate the control at design time.
        //
        /// <summary>
        /// Determines if the specified point is that of the child elements' that always want
        /// to get the Mouse messages at design time.
        /// </summary>
        /// <param name="pt">Point in parent control's co-ordinates.</param>
        protected override bool IsPointDesignTimeActive( Point pt )
        {
            // See if the the point is over an element that always wants mouse messages
            // at design time.
            // 
            UIElement element = this.ControlUIElement.ElementFromPoint( pt );
			// At design time, group headers and item scroll buttons take the mouse, so the user
			// can switch groups and scroll there. Other points go to the base.
			if ( null == element )
				return false;
            GroupHeaderUIElement groupHeaderElement = element.GetAncestor( typeof( GroupHeaderUIElement ) ) as GroupHeaderUIElement;
            if ( null != groupHeaderElement )
                return true;
            ItemScrollButtonUIElement itemScrollBtnElement = element.GetAncestor( typeof( ItemScrollButtonUIElement ) ) as ItemScrollButtonUIElement;
            if ( null != itemScrollBtnElement )
                return true;

            return base.IsPointDesignTimeActive( pt );
        }

        // SSP 8/25/04 UWA21
        // Added a test method on the UltraListBar so we can access DesignMode at design time.
        //
        #region IsDesignMode

		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		#endregion // IsDesignMode

		#endregion

		#region FireDefaultContextMenuActionsEvent

		// SSP 11/28/01
		// UWL37
		// Raise events prior to and after UI actions.
		//
		private bool FireBeforeDefaultContextMenuClickEvent( object context, ContextMenuAction action )
		{
			BeforeDefaultContextMenuClickArgs e = new BeforeDefaultContextMenuClickArgs( context, action );

			// Exceptions from Before handlers are swallowed; the Cancel value set before the throw
			// is still honoured.
			try
			{
				this.OnBeforeDefaultContextMenuClicked( e );
			}
			catch
			{
			}

			return e.Cancel;
		}

		private void FireAfterDefaultContextMenuClickEvent( object context, ContextMenuAction action )
		{
			// Exceptions from After handlers are swallowed, so a failing handler cannot undo the
			// action that has already run.
			try
			{
				this.OnAfterDefaultContextMenuClicked( new AfterDefaultContextMenuClickArgs( context, action ) );
			}
			catch
			{
			}
		}		

		#endregion // FireDefaultContextMenuActionsEvent

		#region DesignModeBeginInitCalled

		internal bool DesignModeBeginInitCalled
		{
			get
			{
				return this.designModeBeginInitCalled;
			}
			set
			{
				// the flag can only be set once
				if ( this.designModeBeginInitCalled )
					return;
            
				this.designModeBeginInitCalled = true;

				// Set the inherited flag on all the group objects since there is
				// no other way to identity which groups were streamed down to
				// design mode.
				// 
				// When DesignModeInitialized is called, we are setting 
				// inherited flag to true on all group objects.
				// NOTE: WE ARE ASSUMING THAT THIS IS CALLED ONLY AT DESIGN TIME AND AFTER THE
				// ENTIRE OBJECT MODEL HAS BEEN STREAMED.
				//
				if ( null != this.groups )
				{
	                // Every group present at this moment is marked Inherited, so the designer can
	                // tell streamed-in groups from new ones.
	                foreach ( Group group in this.Groups )
					{
						group.Inherited = true;
					}
				}
			}
		}

		#endregion // DesignModeBeginInitCalled

		#region IsInitializing
		/// <summary>
		/// Indicates whether the control is being initialized. Returns true between BeginInit and EndInit calls.
		/// </summary>
		/// <remarks>
		/// As an optimization, the control doesn't call its internal methods in response to properties being
		/// set such as <see cref="Appearances"/>, <see cref="LargeImageList"/>, <see cref="SmallImageList"/> and so on.
		/// Among other things, Object Model Initialization (using BeginInit and EndInit) should improve performance because
		/// the control will delay calculations that it would otherwise perform in response to each property being set until
		/// ISupportInitialize::EndInit is invoked, and as result of this the control will calculate them only once.
		/// As as extra optimization control uses this property to also not makeany calls to other objects the control
		/// is associated with and in turn makes calls back for initialization.
		/// </remarks>
		internal bool IsInitializing { get { return this.isInitializing; } }
		#endregion // IsInitializing
	}
}
