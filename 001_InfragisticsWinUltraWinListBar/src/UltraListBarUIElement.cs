using System;
using System.Drawing;


using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// The UI element  that wraps the UltraListBar
	/// </summary>
	public class UltraListBarUIElement : ControlUIElementBase
	{		
		/// <summary>
		/// Initializes a new <see cref="UltraListBarUIElement"/>
		/// </summary>
		/// <param name="ultraListBar"></param>
		internal UltraListBarUIElement( UltraListBar ultraListBar ) : base( ultraListBar, ultraListBar )
		{			
		}

		/// <summary>
		/// The UltraListBar for this UIElement
		/// </summary>
		public UltraListBar UltraListBar
		{
			get
			{
				return (UltraListBar) this.Control;
			}
		}

		/// <summary>
		///  Will process any WM_MOUSEDOWN messages before they are dispatched. Provides a mechanism whereby an element can track mouse clicks before the element collection forwards it on to the individual elements for processing - allows us to do things such as exit an edit mode on this element if the mouse down occurs anywhere on the node.
		/// </summary>		
		/// <returns>True to stop any further processing of this message by any UIElements</returns>
		protected override bool OnPreMouseDown( ref Infragistics.Win.MouseMessageInfo msgInfo )
		{			
			// Leaves any edit in progress before the mouse down is passed on to child elements.
			this.UltraListBar.ExitEditMode();
			return base.OnPreMouseDown( ref msgInfo );
		}

		/// <summary>
		///  Overridden. Draws the element.
		/// </summary>		
		/// <param name="drawParams"></param>
		/// <remarks>
		/// <p class="body">When this method is invoked, the clipping region has been set so that only the ClipRect portion of the element needs to be painted. If your element may not fill the entire portion of the control's surface enclosed by the ClipRect, you should override the DrawBackColor method... </p>
		/// </remarks>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Only dotted and dashed borders get the base back color painted; every other border
			// style paints nothing here.
			switch ( this.BorderStyle )
			{
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
					base.DrawBackColor( ref drawParams );
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Draws the background image.
		/// </summary>
		/// <param name="drawParams">The <see cref="UIElementDrawParams"/>.</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// Since we don't have an image background, we do not need
			// to draw one.
			//
		}

		/// <summary>
		///  Returns the border style of this control's border
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{			
			get
			{
                UIElementBorderStyle uieStyle = this.UltraListBar.BorderStyle;

                // Default resolves to InsetSoft, so the border is never drawn with the Default
                // style itself.
                return (uieStyle == UIElementBorderStyle.Default ? UIElementBorderStyle.InsetSoft : uieStyle);			
			}
		}

		/// <summary>
		///  Checks if the border should be drawn on all side, left, top etc.
		/// </summary>
		public override Border3DSide BorderSides
		{			
			get
			{
				return Border3DSide.All;
			}
		}
		
		/// <summary>
		///  Resolves the ultralistbar's appearance to use for this element. 
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{			
			this.UltraListBar.ResolveGroupAppearance( ref appearance, ref requestedProps );			
		}
		
		/// <summary>
		/// Returns the capacity for the child elements 
		/// </summary>
		/// <remarks>
		/// <p class="body">Overridden. Returns the value to usey as the initial capacity when allocating the child ElementsArray. Return 0 if this element can contain no child elements.</p>
		/// </remarks>
		protected override int ChildElementArrayCapacity
		{
			get
			{
				// Reserves at least 10 slots; with 25 groups the capacity is 25.
				return Math.Max(10, this.UltraListBar.Groups.Count);
			}
		}

		/// <summary>
		///  Overridden. Positions child elements
		/// </summary>		
		/// <remarks>
		/// </remarks>
		protected override void PositionChildElements()		
		{
			if (this.childElementsCollection != null )
				this.ChildElements.Clear();

			// Called before the count check, so in normal use at least one group is laid out; the
			// check below still returns early if none exist.
			this.UltraListBar.EnsureOneGroupExists();

			if ( this.UltraListBar.Groups.Count < 1 )
				return;
			
			Rectangle elementRect = this.RectInsideBorders;						
			int heightOccupiedByExpandedGroup = 0;			
			int heightOccupiedByRemainingGroups = 0;
			// Groups are laid end to end: each one gets its minimum size along the stacking axis,
			// and the rect moves on by that amount after each group.
			for ( int i = 0; i < this.UltraListBar.Groups.Count; i++ )
			{			
				switch(this.UltraListBar.Orientation)
				{
					// In horizontal orientation the minimum height is used as a width, so groups
					// are laid out left to right.
					case Orientation.Horizontal:
						elementRect.Width = this.UltraListBar.Groups[i].UIElement.GetMinimumHeight();
						break;

					case Orientation.Vertical:
						elementRect.Height = this.UltraListBar.Groups[i].UIElement.GetMinimumHeight();
						break;
				}
				
				if ( !this.UltraListBar.Groups[i].Selected )
				{
					this.UltraListBar.Groups[i].UIElement.Rect = elementRect;
				}
				else
				{
					switch(this.UltraListBar.Orientation)
					{
						case Orientation.Horizontal:
							// Space from the end of the selected group's minimum rect to the far
							// inner border, still to be shared with the groups after it.
							heightOccupiedByExpandedGroup = this.RectInsideBorders.Right - elementRect.Right;
							break;

						case Orientation.Vertical:
							heightOccupiedByExpandedGroup = this.RectInsideBorders.Bottom - elementRect.Bottom;
							break;                            
					}

					for ( int j = i + 1; j < this.UltraListBar.Groups.Count; j++ )
					{
						heightOccupiedByRemainingGroups += this.UltraListBar.Groups[j].UIElement.GetMinimumHeight();						
					}
                    
					// When the groups after it need all of that space or more, the selected group
					// stays at its minimum size; otherwise it takes up the spare space. Example:
					// 300 px free, two later groups of 25 px each, so the selected group grows by
					// 250 px.
					if ( heightOccupiedByRemainingGroups >= heightOccupiedByExpandedGroup )
					{						
						this.UltraListBar.Groups[i].UIElement.Rect = elementRect;
					}
					else
					{
						switch(this.UltraListBar.Orientation)
						{
							case Orientation.Horizontal:
								elementRect.Width += heightOccupiedByExpandedGroup - heightOccupiedByRemainingGroups;
								break;

							case Orientation.Vertical:
								elementRect.Height += heightOccupiedByExpandedGroup - heightOccupiedByRemainingGroups;
								break;
						}

						this.UltraListBar.Groups[i].UIElement.Rect = elementRect;						
					}

				}
				
				// beware that this offsets rect with norms.
				switch(this.UltraListBar.Orientation)
				{
					// The offset uses the grown size, so groups after the selected one start after
					// its expanded rect.
					case Orientation.Horizontal:
						elementRect.Offset(elementRect.Width, 0);
						break;
					
					case Orientation.Vertical:						
						elementRect.Offset(0, elementRect.Height);
						break;
				}
				
				this.UltraListBar.Groups[i].UIElement.DirtyChildElements(false);
				this.ChildElements.Add( this.UltraListBar.Groups[i].UIElement );
			}						
		}
	}
}
