#region Using directives

using System;
using Infragistics.Shared;
using System.Drawing;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents the UI element that contains the header text of the <see cref="Group"/> object.
	/// </summary>
	public class GroupHeaderUIElement : ButtonUIElement
	{
		/// <summary>
		/// Gap in pixels kept between the image and the text, used when TextRect trims the text
		/// area.
		/// </summary>
		private const int			ImageTextSpacing = 3;
		private ImageUIElement		imageElement = null;
		/// <summary>
		/// Set from the resolved appearance in PositionChildElements and read by TextRect, so
		/// TextRect reflects the most recent layout pass.
		/// </summary>
		private HAlign				imageHAlign	 = HAlign.Default;
		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="GroupHeaderUIElement"/>
		/// </summary>
		/// <param name="parent">Parent UIElement</param>		
		public GroupHeaderUIElement( UIElement parent ) : base( parent )
		{
		}
		#endregion // Constructor

		#region Group
		/// <summary>
		/// Returns the Group object associated with this UIElement
		/// </summary>
		public Group Group
		{
			get
			{ 
				return (Group)this.GetContext( typeof( Group ) ); 
			}
		}

		#endregion	// Group

		#region InitAppearance

		/// <summary>
        /// Called when the Appearance property needs to be initialized.
		/// </summary>
        /// <param name="appearance">Object that contains the appearance properties to be applied for the certain element.</param>
        /// <param name="requestedProps">Flag that specifies which properties are being queried (are unresolved).Only those properties will be set by the user and the remaining flags will be untouched.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.Group.ResolveHeaderAppearance( ref appearance, ref requestedProps );
		}
		#endregion // InitAppearance

		#region Base Class Overrides

		#region Cursor

		/// <summary>
		/// Returns the cursor based on the current position within the element.
		/// </summary>
		/// <remarks>
		/// Allows derived element types the ability to vary the cursor based on the current mouse position.
		/// </remarks>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;

				this.Group.ResolveHeaderAppearance( ref appData, ref requestedProps );

				if ( null != appData.Cursor )
					return appData.Cursor;

				return base.Cursor;
			}

		}

		#endregion // Cursor

		#region PositionChildElements

		/// <summary>
		/// Called when the child elements need verification.
		/// </summary>
		protected override void PositionChildElements() 
		{	
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData | AppearancePropFlags.ForeColor | AppearancePropFlags.Image;

			this.Group.ResolveHeaderAppearance( ref appData, ref requestedProps );

			Image image = null;
		
			if (appData.HasPropertyBeenSet(AppearancePropFlags.Image))
			{
				// Images are resolved against the control's SmallImageList, whatever the group
				// Style is.
				image = appData.GetImage(this.Group.Control.SmallImageList);
				this.imageHAlign = appData.ImageHAlign;
			}

			if (image != null)
			{
				Rectangle imageRect = new Rectangle(0, 0, image.Width, image.Height);

				if (imageRect.IsEmpty == false)
				{
					Rectangle rect = base.TextRect;

					if (this.imageElement == null)
					{
						this.imageElement = new ImageUIElement( this, image );
					}
					else
					{
						this.imageElement.Image = image;
					}

					if ( this.Group.Control.Orientation == Orientation.Horizontal )
					{
						// Scaled to the text height with the aspect ratio kept: a 32x32 image in
						// 16 high becomes 16x16, using integer division that truncates.
						if (imageRect.Height > rect.Height)
						{
							this.imageElement.Scaled = true;

							imageRect.Width = imageRect.Width * rect.Height / imageRect.Height;
							imageRect.Height = rect.Height;
						}
						else
						{
							this.imageElement.Scaled = false;
						}

						DrawUtility.AdjustHAlign( this.imageHAlign, ref imageRect, rect );
						DrawUtility.AdjustVAlign( VAlign.Middle, ref imageRect, rect );
					}
					else
					{
						if (imageRect.Width > rect.Width)
						{
							this.imageElement.Scaled = true;

							imageRect.Height = imageRect.Height * rect.Width / imageRect.Width;
							imageRect.Width = rect.Width;
						}
						else
						{
							this.imageElement.Scaled = false;
						}

						// In vertical orientation the horizontal image alignment setting drives
						// vertical placement.
						DrawUtility.AdjustVAlign( this.imageHAlign, ref imageRect, rect );
						DrawUtility.AdjustHAlign( HAlign.Center, ref imageRect, rect );
					}

					this.imageElement.Rect = imageRect;
				}
				else
				{
					this.imageElement = null;
				}
			}
			else
			{
				this.imageElement = null;
			}

			// call base class to allow it to handle its own positioning
			base.PositionChildElements(); 

			if (this.imageElement != null)
				this.ChildElements.Insert( 0, this.imageElement );
		}

		#endregion

		#region TextRect

		/// <summary>
		/// Returns the area the surface (if any) where the text will be drawn.
		/// </summary>
		public override Rectangle TextRect 
		{
			get
			{
				Rectangle rect = base.TextRect;

				// A centered image does not trim the text area, so the text may overlap it.
				if ( null == this.imageElement || HAlign.Center == this.imageHAlign)
					return rect;

				int offset;

				switch ( this.imageHAlign )
				{
					case HAlign.Left:
						if ( this.Group.Control.Orientation == Orientation.Horizontal )
						{
							Rectangle imageRect = this.imageElement.Rect;

							// Moves the text start past the image plus spacing, but never by more
							// than the text width, so the width stays at least 0.
							offset = imageRect.Right + GroupHeaderUIElement.ImageTextSpacing - rect.Left;
							if (offset > 0)
							{
								offset = Math.Min(offset, rect.Width);

								rect.Width -= offset;
								rect.X += offset;
							}
						}
						else
						{
							Rectangle imageRect = this.imageElement.Rect;

							offset = imageRect.Bottom + GroupHeaderUIElement.ImageTextSpacing - rect.Top;
							if (offset > 0)
							{
								offset = Math.Min(offset, rect.Height);

								rect.Height -= offset;
								rect.Y += offset;
							}
						}
						break;
					case HAlign.Right:

						// how much is being overlapped
						//
						if ( this.Group.Control.Orientation == Orientation.Horizontal )
						{
							// How far the text's right edge plus spacing runs into the image; only
							// the width shrinks and the left edge stays put.
							offset = rect.Right + GroupHeaderUIElement.ImageTextSpacing - imageElement.Rect.Left;
							
							if (offset > 0)
							{
								offset = Math.Min(offset, rect.Width);

								rect.Width -= offset;
							}
						}
						else
						{
							offset = rect.Bottom + GroupHeaderUIElement.ImageTextSpacing - imageElement.Rect.Top;
							
							if (offset > 0)
							{
								offset = Math.Min(offset, rect.Height);

								rect.Height -= offset;
							}
						}

						break;
				}

				return rect;
			}
		}

		#endregion // TextRect	
	
		/// <summary>
		/// Returns the button style used to draw the element
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
                // Outside an UltraListBar this falls back to the plain Button style.
                if (this.Control != null && this.Control is UltraListBar)
					return ((UltraListBar)this.Control).GroupButtonStyleResolved;

                return UIElementButtonStyle.Button;
            }
        }

        /// <summary>
        /// Returns false, so that no theme is drawn for the element.
        /// </summary>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            return false;
        }

		#endregion // Base Class Overrides
	}
}
