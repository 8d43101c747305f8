#region Using directives

using System;
using System.Drawing;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Represents the UI element that surrounds the <see cref="ItemUIElement"/> objects.
	/// </summary>
	public class GroupItemAreaUIElement : UIElement
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="GroupItemAreaUIElement"/>
		/// </summary>
		/// <param name="parent">Parent UIElement</param>		
		public GroupItemAreaUIElement( UIElement parent ) : base( parent )
		{
		}
		#endregion // Constructor

		#region Group
		/// <summary>
		/// Returns the Group object associated with parent element's UIElement
		/// </summary>
		public Group Group
		{
			get
			{ 
				return ((Infragistics.Win.UltraWinListBar.GroupUIElement)this.Parent).Group;
			}
		}

		#endregion	// Group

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

				this.Group.ResolveAppearance( ref appData, ref requestedProps );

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
			bool vertical = false; 
			bool largeIcons = false; 

			// clear the child list
			this.ChildElements.Clear();

			// if there are items then draw them
			if ( this.Group.Items.Count > 0 )
			{
				((GroupUIElement)this.Parent).SetupFlags( out vertical, out largeIcons );

				this.PositionAndSizeItems( vertical, largeIcons );
			}		
		}
		#endregion // PositionChildElements

		#region InitAppearance

		/// <summary>
        /// Called when the Appearance property needs to be initialized.
		/// </summary>
        /// <param name="appearance">Object that contains the appearance properties to be applied for the certain element.</param>
        /// <param name="requestedProps">Flag that specifies which properties are being queried (are unresolved).Only those properties will be set by the user and the remaining flags will be untouched.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.Group.ResolveAppearance( ref appearance, ref requestedProps );
		}

		#endregion

		#endregion // Base Class Overrides

		#region Private Methods

        private void PositionAndSizeItems(bool vertical, bool largeIcons)
		{
			Rectangle groupRect	= this.Rect;	
				
			// are we starting at an index that is out of the current
			// range?
			while ( ((GroupUIElement)this.Parent).FirstItemIndex > this.Group.Items.Count - 1 )
				((GroupUIElement)this.Parent).FirstItemIndex = ((GroupUIElement)this.Parent).FirstItemIndex - 1;

			Rectangle remainingRect = groupRect;

			for ( int j = ((GroupUIElement)this.Parent).FirstItemIndex; j < this.Group.Items.Count; j++ )	
			{
				ItemUIElement item = new ItemUIElement( this, this.Group.Items[j] );

				// add it to the child list
				this.ChildElements.Add( item );

				// Allow the item to figure out how much space it requires.
				Rectangle rect = item.AdjustSizeAndPosition( vertical, largeIcons, remainingRect );

				((GroupUIElement)this.Parent).LastItemIndex = j;

				if ( vertical )
				{
					if ( rect.Height > remainingRect.Height )
					{
						// never remove the first element
						if ( j == ((GroupUIElement)this.Parent).FirstItemIndex )
							return;

						// dont show any part of this element
						this.ChildElements.Remove( item );
						((GroupUIElement)this.Parent).LastItemIndex = j - 1;
						return;
					} 

					// if its equal then nothing more we can do
					else if ( rect.Height == remainingRect.Height )
						return; 
					
					// adjust the remaining rect to reflect the area used by the element.
					remainingRect.Offset( 0, rect.Height );
					remainingRect.Height -= rect.Height;			
				}
				else
				{
					if ( largeIcons )
					{
						if ( rect.Width > remainingRect.Width )
						{
							// never remove the first element
							if ( j == ((GroupUIElement)this.Parent).FirstItemIndex )
								return;

							// dont show any part of this element
							this.ChildElements.Remove( item );
							((GroupUIElement)this.Parent).LastItemIndex = j - 1;
							return;
						} 
						else if ( rect.Width == remainingRect.Width ) 
							// if its equal then nothing more we can do
							return; 
					
						// adjust the remaining rect to reflect the area used by the element.
						remainingRect.Offset( rect.Width, 0 );
						remainingRect.Width -= rect.Width;			
					}
					else
					{
						if ( rect.Height > remainingRect.Height )
						{
							// never remove the first element
							if ( j == ((GroupUIElement)this.Parent).FirstItemIndex )
								return;

							// dont show any part of this element
							this.ChildElements.Remove( item );
							((GroupUIElement)this.Parent).LastItemIndex = j - 1;
							return;
						} 
						else if ( rect.Height == remainingRect.Height )
							// if its equal then nothing more we can do
							return; 
				
						// adjust the remaining rect to reflect the area used by the element.
						remainingRect.Offset( 0, rect.Height );
						remainingRect.Height -= rect.Height;					
					}
				}				
			}			
		}	
		#endregion // Private Methods
		
		#region BorderStyle
		/// <summary>
		/// Returns the border style of the element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
                // Flat mode drops the inset border around the item area.
                if (this.ControlElement.UltraControl.IsFlatMode)
					return UIElementBorderStyle.None;

				return UIElementBorderStyle.InsetSoft;
			}
		}

		#endregion // BorderStyle
	}
}
