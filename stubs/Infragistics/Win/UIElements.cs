// Stand-in for the Infragistics.Win assembly: UI elements that lay out, draw, hit-test and take the mouse.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region Enums

	/// <summary>
	/// Border of an element.
	/// </summary>
	public enum UIElementBorderStyle
	{
		/// <summary>Not set; the element decides.</summary>
		Default = 0,
		/// <summary>No border.</summary>
		None = 1,
		/// <summary>A one-pixel sunken border.</summary>
		InsetSoft = 2,
		/// <summary>A dotted line.</summary>
		Dotted = 3,
		/// <summary>A dashed line.</summary>
		Dashed = 4
	}

	/// <summary>
	/// How a button element is drawn.
	/// </summary>
	public enum UIElementButtonStyle
	{
		/// <summary>Not set; drawn as <see cref="Button3D"/>.</summary>
		Default = 0,
		/// <summary>A raised button.</summary>
		Button = 1,
		/// <summary>A raised 3D button.</summary>
		Button3D = 2,
		/// <summary>Flat; only a line border while the mouse is over it or presses it.</summary>
		FlatBorderless = 3,
		/// <summary>Flat over a visual theme; without themes drawn as <see cref="Button"/>.</summary>
		FlatBorderlessOverThemed = 4,
		/// <summary>Flat; raised while the mouse is over it and sunken while pressed.</summary>
		FlatButton = 5
	}

	/// <summary>
	/// Mouse state of a button element.
	/// </summary>
	[Flags]
	public enum UIElementButtonState
	{
		/// <summary>The mouse is over the button.</summary>
		UIElementState_HotTracking = 0x1,
		/// <summary>The button is pressed.</summary>
		UIElementState_MouseDown = 0x2
	}

	#endregion // Enums

	#region UIElementDrawParams

	/// <summary>
	/// What an element draws with: the graphics, its resolved appearance and the area being painted.
	/// </summary>
	public partial struct UIElementDrawParams
	{
		/// <summary>The graphics to draw on.</summary>
		public Graphics Graphics;
		/// <summary>The element's resolved appearance.</summary>
		public AppearanceData AppearanceData;
		/// <summary>The element being drawn.</summary>
		public UIElement Element;
		/// <summary>The area being painted.</summary>
		public Rectangle InvalidRect;

		/// <summary>
		/// Initializes the draw parameters.
		/// </summary>
		public UIElementDrawParams( Graphics graphics, AppearanceData appearanceData, UIElement element, Rectangle invalidRect )
		{
			this.Graphics = graphics;
			this.AppearanceData = appearanceData;
			this.Element = element;
			this.InvalidRect = invalidRect;
		}
	}

	#endregion // UIElementDrawParams

	#region MouseMessageInfo

	/// <summary>
	/// A mouse message on its way to the elements.
	/// </summary>
	public partial struct MouseMessageInfo
	{
		/// <summary>The mouse event.</summary>
		public MouseEventArgs MouseArgs;

		/// <summary>
		/// Initializes the message.
		/// </summary>
		public MouseMessageInfo( MouseEventArgs mouseArgs )
		{
			this.MouseArgs = mouseArgs;
		}
	}

	#endregion // MouseMessageInfo

	#region UIElementsCollection

	/// <summary>
	/// The child elements of an element, in drawing order (the last is on top).
	/// </summary>
	public partial class UIElementsCollection : Collection<UIElement>
	{
		/// <summary>
		/// Initializes an empty collection.
		/// </summary>
		public UIElementsCollection( int capacity ) : base( new List<UIElement>( capacity ) )
		{
		}
	}

	#endregion // UIElementsCollection

	#region IUltraControl

	/// <summary>
	/// The control behind an element tree.
	/// </summary>
	public partial interface IUltraControl
	{
		/// <summary>True when the control draws in flat mode.</summary>
		bool IsFlatMode { get; }
	}

	#endregion // IUltraControl

	#region UIElement

	/// <summary>
	/// A rectangle of a control that lays out its child elements, draws itself and them, and takes mouse input.
	/// Layout is lazy: <see cref="DirtyChildElements()"/> marks it stale and the next draw or hit test
	/// calls <see cref="PositionChildElements"/>.
	/// </summary>
	public abstract partial class UIElement : IDisposable
	{
		#region Private Members

		private const AppearancePropFlags AllProps = (AppearancePropFlags)0x3FFFFF;

		/// <summary>
		/// The child elements; null until first used.
		/// </summary>
		protected UIElementsCollection childElementsCollection;

		private UIElement parent;
		private Rectangle rect;
		private object primaryContext;
		private bool childElementsDirty = true;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new element.
		/// </summary>
		/// <param name="parent">The parent element, or null for the control's element.</param>
		protected UIElement( UIElement parent )
		{
			this.parent = parent;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The parent element.</summary>
		public UIElement Parent
		{
			get { return this.parent; }
		}

		/// <summary>
		/// The element's rectangle in control coordinates; a new rectangle makes the layout stale.
		/// </summary>
		public Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				if ( value != this.rect )
				{
					this.rect = value;
					this.childElementsDirty = true;
				}
			}
		}

		/// <summary>
		/// The rectangle inside the border.
		/// </summary>
		public virtual Rectangle RectInsideBorders
		{
			get { return UIElement.DeflateSides( this.rect, UIElement.BorderWidth( this.BorderStyle ), this.BorderSides ); }
		}

		/// <summary>
		/// The part of the element that its ancestors leave visible.
		/// </summary>
		public Rectangle ClipRect
		{
			get
			{
				Rectangle clip = this.rect;

				for ( UIElement ancestor = this.parent; null != ancestor; ancestor = ancestor.parent )
					clip.Intersect( ancestor.rect );

				return clip;
			}
		}

		/// <summary>The child elements.</summary>
		public UIElementsCollection ChildElements
		{
			get
			{
				if ( null == this.childElementsCollection )
					this.childElementsCollection = new UIElementsCollection( Math.Max( 0, this.ChildElementArrayCapacity ) );

				return this.childElementsCollection;
			}
		}

		/// <summary>Initial capacity of <see cref="ChildElements"/>.</summary>
		protected virtual int ChildElementArrayCapacity
		{
			get { return 4; }
		}

		/// <summary>The object the element shows; found by <see cref="GetContext"/>.</summary>
		public object PrimaryContext
		{
			get { return this.primaryContext; }
			set { this.primaryContext = value; }
		}

		/// <summary>The element of the control at the root of the tree.</summary>
		public ControlUIElementBase ControlElement
		{
			get
			{
				UIElement element = this;

				while ( null != element.parent )
					element = element.parent;

				return element as ControlUIElementBase;
			}
		}

		/// <summary>The control the element belongs to.</summary>
		public virtual Control Control
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;

				return null != controlElement ? controlElement.Control : null;
			}
		}

		/// <summary>The cursor over the element, or null for the default.</summary>
		public virtual Cursor Cursor
		{
			get { return null; }
		}

		/// <summary>The border of the element.</summary>
		public virtual UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		/// <summary>The sides the border is drawn on.</summary>
		public virtual Border3DSide BorderSides
		{
			get { return Border3DSide.All; }
		}

		/// <summary>True when the children are clipped to this element.</summary>
		protected virtual bool ClipChildren
		{
			get { return false; }
		}

		#endregion // Properties

		#region Context

		/// <summary>
		/// Returns the nearest primary context, on this element or an ancestor, of the given type.
		/// </summary>
		public virtual object GetContext( Type type )
		{
			for ( UIElement element = this; null != element; element = element.parent )
			{
				if ( null != element.primaryContext && type.IsInstanceOfType( element.primaryContext ) )
					return element.primaryContext;
			}

			return null;
		}

		/// <summary>
		/// Returns this element or the nearest ancestor of the given type, or null.
		/// </summary>
		public UIElement GetAncestor( Type type )
		{
			for ( UIElement element = this; null != element; element = element.parent )
			{
				if ( type.IsInstanceOfType( element ) )
					return element;
			}

			return null;
		}

		#endregion // Context

		#region Layout

		/// <summary>
		/// Lays out the child elements in <see cref="Rect"/>.
		/// </summary>
		protected virtual void PositionChildElements( )
		{
		}

		/// <summary>
		/// Marks the layout stale and repaints the element.
		/// </summary>
		public void DirtyChildElements( )
		{
			this.DirtyChildElements( true );
		}

		/// <summary>
		/// Marks the layout stale.
		/// </summary>
		/// <param name="invalidate">True to repaint the element too.</param>
		public void DirtyChildElements( bool invalidate )
		{
			this.childElementsDirty = true;

			if ( invalidate )
				this.Invalidate( );
		}

		/// <summary>
		/// Repaints the element.
		/// </summary>
		public void Invalidate( )
		{
			Control control = this.Control;

			if ( null != control && !control.IsDisposed && control.IsHandleCreated )
				control.Invalidate( this.rect );
		}

		/// <summary>
		/// Lays out the child elements if the layout is stale.
		/// </summary>
		/// <param name="recursive">True to do the same for every descendant.</param>
		public void VerifyChildElements( bool recursive )
		{
			if ( this.childElementsDirty )
			{
				this.childElementsDirty = false;
				this.PositionChildElements( );
			}

			if ( recursive && null != this.childElementsCollection )
			{
				foreach ( UIElement child in new List<UIElement>( this.childElementsCollection ) )
					child.VerifyChildElements( true );
			}
		}

		/// <summary>
		/// Returns the first element of exactly the given type in <paramref name="elements"/>, or null.
		/// </summary>
		/// <param name="elements">The elements to search; may be null.</param>
		/// <param name="type">The element type.</param>
		/// <param name="remove">True to remove the element found from <paramref name="elements"/>.</param>
		protected static UIElement ExtractExistingElement( UIElementsCollection elements, Type type, bool remove )
		{
			if ( null == elements )
				return null;

			for ( int i = 0; i < elements.Count; i++ )
			{
				UIElement element = elements[ i ];

				if ( null != element && element.GetType( ) == type )
				{
					if ( remove )
						elements.RemoveAt( i );

					return element;
				}
			}

			return null;
		}

		#endregion // Layout

		#region Hit testing

		/// <summary>
		/// Returns true when the point belongs to the element.
		/// </summary>
		public virtual bool Contains( Point point )
		{
			return this.rect.Contains( point );
		}

		/// <summary>
		/// Returns the innermost element at the point: a child on top before one below it, and this element when
		/// no child takes the point. Returns null when the point is outside.
		/// </summary>
		public UIElement ElementFromPoint( Point point )
		{
			this.VerifyChildElements( false );

			if ( !this.rect.Contains( point ) )
				return null;

			if ( null != this.childElementsCollection )
			{
				for ( int i = this.childElementsCollection.Count - 1; i >= 0; i-- )
				{
					UIElement element = this.childElementsCollection[ i ].ElementFromPoint( point );

					if ( null != element )
						return element;
				}
			}

			return this.Contains( point ) ? this : null;
		}

		#endregion // Hit testing

		#region Drawing

		/// <summary>
		/// Resolves the appearance the element draws with. By default the parent's appearance is used.
		/// </summary>
		protected virtual void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null != this.parent )
				this.parent.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Fills the element with the back colour.
		/// </summary>
		protected virtual void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			Color color = drawParams.AppearanceData.BackColor;

			if ( color.IsEmpty )
				return;

			using ( SolidBrush brush = new SolidBrush( color ) )
				drawParams.Graphics.FillRectangle( brush, this.rect );
		}

		/// <summary>
		/// Draws the background image, stretched or centred.
		/// </summary>
		protected virtual void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			Image image = drawParams.AppearanceData.ImageBackground;

			if ( null == image )
				return;

			if ( ImageBackgroundStyle.Centered == drawParams.AppearanceData.ImageBackgroundStyle )
			{
				Rectangle target = new Rectangle( 0, 0, image.Width, image.Height );

				DrawUtility.AdjustHAlign( HAlign.Center, ref target, this.rect );
				DrawUtility.AdjustVAlign( VAlign.Middle, ref target, this.rect );
				drawParams.Graphics.DrawImage( image, target );
			}
			else
			{
				drawParams.Graphics.DrawImage( image, this.rect );
			}
		}

		/// <summary>
		/// Draws the element with a visual theme; returns false when none is drawn, so the borders are drawn.
		/// </summary>
		protected virtual bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			return false;
		}

		/// <summary>
		/// Draws the border.
		/// </summary>
		protected virtual void DrawBorders( ref UIElementDrawParams drawParams )
		{
			Graphics g = drawParams.Graphics;

			switch ( this.BorderStyle )
			{
				case UIElementBorderStyle.InsetSoft:
					ControlPaint.DrawBorder3D( g, this.rect, Border3DStyle.SunkenOuter, this.BorderSides );
					break;

				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
					Color color = drawParams.AppearanceData.BorderColor3DBase;

					ControlPaint.DrawBorder( g, this.rect, color.IsEmpty ? SystemColors.ControlDark : color,
						this.BorderStyle == UIElementBorderStyle.Dotted ? ButtonBorderStyle.Dotted : ButtonBorderStyle.Dashed );
					break;
			}
		}

		/// <summary>
		/// Draws the element's own content (text, image, glyph).
		/// </summary>
		protected virtual void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Lays out if needed, then draws the element and its children where they meet <paramref name="invalidRect"/>.
		/// </summary>
		public void Draw( Graphics graphics, Rectangle invalidRect )
		{
			this.VerifyChildElements( false );

			if ( this.rect.Width <= 0 || this.rect.Height <= 0 || !this.rect.IntersectsWith( invalidRect ) )
				return;

			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags requestedProps = UIElement.AllProps;

			this.InitAppearance( ref appData, ref requestedProps );

			UIElementDrawParams drawParams = new UIElementDrawParams( graphics, appData, this, invalidRect );

			this.DrawBackColor( ref drawParams );
			this.DrawImageBackground( ref drawParams );

			if ( !this.DrawTheme( ref drawParams ) )
				this.DrawBorders( ref drawParams );

			this.DrawForeground( ref drawParams );

			if ( null == this.childElementsCollection || this.childElementsCollection.Count == 0 )
				return;

			Region savedClip = graphics.Clip;

			if ( this.ClipChildren )
				graphics.IntersectClip( this.rect );

			foreach ( UIElement child in new List<UIElement>( this.childElementsCollection ) )
				child.Draw( graphics, invalidRect );

			graphics.Clip = savedClip;
			savedClip.Dispose( );
		}

		internal static int BorderWidth( UIElementBorderStyle borderStyle )
		{
			return ( UIElementBorderStyle.None == borderStyle || UIElementBorderStyle.Default == borderStyle ) ? 0 : 1;
		}

		internal static Rectangle DeflateSides( Rectangle rect, int width, Border3DSide sides )
		{
			if ( ( sides & Border3DSide.Left ) != 0 ) { rect.X += width; rect.Width -= width; }
			if ( ( sides & Border3DSide.Top ) != 0 ) { rect.Y += width; rect.Height -= width; }
			if ( ( sides & Border3DSide.Right ) != 0 ) rect.Width -= width;
			if ( ( sides & Border3DSide.Bottom ) != 0 ) rect.Height -= width;

			return rect;
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// Handles a mouse press. By default the parent gets it.
		/// </summary>
		/// <param name="e">The mouse event.</param>
		/// <param name="adjustableArea">True when the press is on a sizing area.</param>
		/// <param name="captureMouseForElement">Set to the element that gets the following moves and the release.</param>
		/// <returns>True when the press was handled.</returns>
		protected virtual bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return null != this.parent && this.parent.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Handles the release of a press this element captured.
		/// </summary>
		protected virtual bool OnMouseUp( MouseEventArgs e )
		{
			return false;
		}

		internal bool RaiseMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return this.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		internal bool RaiseMouseUp( MouseEventArgs e )
		{
			return this.OnMouseUp( e );
		}

		#endregion // Mouse

		#region Dispose

		/// <summary>
		/// Disposes the child elements and lets go of them.
		/// </summary>
		public void Dispose( )
		{
			if ( null == this.childElementsCollection )
				return;

			foreach ( UIElement child in new List<UIElement>( this.childElementsCollection ) )
				child.Dispose( );

			this.childElementsCollection.Clear( );
		}

		#endregion // Dispose
	}

	#endregion // UIElement

	#region ControlUIElementBase

	/// <summary>
	/// The element that covers a control: the root of its element tree. It routes the control's mouse input to
	/// the elements.
	/// </summary>
	public abstract partial class ControlUIElementBase : UIElement
	{
		private Control control;
		private IUltraControl ultraControl;
		private UIElement captureElement;
		private ButtonUIElementBase hotTrackElement;

		/// <summary>
		/// Initializes the element of a control.
		/// </summary>
		protected ControlUIElementBase( Control control, IUltraControl ultraControl ) : base( null )
		{
			this.control = control;
			this.ultraControl = ultraControl;
		}

		/// <summary>The control.</summary>
		public override Control Control
		{
			get { return this.control; }
		}

		/// <summary>The control, as the element tree sees it.</summary>
		public IUltraControl UltraControl
		{
			get { return this.ultraControl; }
		}

		/// <summary>
		/// Sees every mouse press before the elements; returning true stops it there.
		/// </summary>
		protected virtual bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
		{
			return false;
		}

		internal void ProcessMouseDown( MouseEventArgs e )
		{
			MouseMessageInfo msgInfo = new MouseMessageInfo( e );

			if ( this.OnPreMouseDown( ref msgInfo ) )
				return;

			UIElement element = this.ElementFromPoint( e.Location );

			if ( null == element )
				return;

			UIElement capture = null;

			element.RaiseMouseDown( e, false, ref capture );
			this.captureElement = capture;
		}

		internal void ProcessMouseMove( MouseEventArgs e )
		{
			if ( null != this.captureElement )
			{
				ButtonUIElementBase button = this.captureElement as ButtonUIElementBase;

				if ( null != button )
					button.SetHotTracking( button.Contains( e.Location ) );

				return;
			}

			UIElement element = this.ElementFromPoint( e.Location );

			this.SetHotTrackElement( null != element ? element.GetAncestor( typeof( ButtonUIElementBase ) ) as ButtonUIElementBase : null );

			Cursor cursor = null != element ? element.Cursor : null;

			if ( null != cursor )
				Cursor.Current = cursor;
		}

		internal void ProcessMouseUp( MouseEventArgs e )
		{
			UIElement captured = this.captureElement;

			this.captureElement = null;

			if ( null != captured )
				captured.RaiseMouseUp( e );

			if ( !this.control.IsDisposed )
				this.ProcessMouseMove( e );
		}

		internal void ProcessMouseLeave( )
		{
			if ( null == this.captureElement )
				this.SetHotTrackElement( null );
		}

		private void SetHotTrackElement( ButtonUIElementBase element )
		{
			if ( element == this.hotTrackElement )
				return;

			if ( null != this.hotTrackElement )
				this.hotTrackElement.SetHotTracking( false );

			this.hotTrackElement = element;

			if ( null != element )
				element.SetHotTracking( true );
		}
	}

	#endregion // ControlUIElementBase

	#region ButtonUIElementBase

	/// <summary>
	/// An element that is pressed with the left mouse button and clicks when released over it.
	/// </summary>
	public abstract partial class ButtonUIElementBase : UIElement
	{
		private const UIElementButtonState Pressed = UIElementButtonState.UIElementState_HotTracking | UIElementButtonState.UIElementState_MouseDown;

		private UIElementButtonState buttonState;

		/// <summary>
		/// Initializes a new button element.
		/// </summary>
		protected ButtonUIElementBase( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Raised when the button is clicked.
		/// </summary>
		public event EventHandler ElementClick;

		/// <summary>The mouse state of the button.</summary>
		public UIElementButtonState ButtonState
		{
			get { return this.buttonState; }
		}

		/// <summary>How the button is drawn.</summary>
		public virtual UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.Button; }
		}

		/// <summary>True when a flat button shows the mouse being over it or pressing it.</summary>
		protected virtual bool IsButtonStyleMouseActive
		{
			get { return true; }
		}

		/// <summary>The rectangle inside the button's border.</summary>
		public override Rectangle RectInsideBorders
		{
			get { return UIElement.DeflateSides( this.Rect, ButtonUIElementBase.IsFlat( this.ButtonStyle ) ? 1 : 2, Border3DSide.All ); }
		}

		/// <summary>
		/// Called when the button is clicked; raises <see cref="ElementClick"/>.
		/// </summary>
		protected virtual void OnClick( )
		{
			EventHandler handler = this.ElementClick;

			if ( null != handler )
				handler( this, EventArgs.Empty );
		}

		/// <summary>
		/// Presses the button on the left button and captures the mouse; other buttons go to the parent.
		/// </summary>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			if ( MouseButtons.Left != e.Button )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			this.buttonState |= ButtonUIElementBase.Pressed;
			captureMouseForElement = this;
			this.Invalidate( );

			return true;
		}

		/// <summary>
		/// Releases the button; a release over it is a click.
		/// </summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			bool click = ( this.buttonState & ButtonUIElementBase.Pressed ) == ButtonUIElementBase.Pressed;

			this.buttonState &= ~UIElementButtonState.UIElementState_MouseDown;
			this.Invalidate( );

			if ( click )
				this.OnClick( );

			return true;
		}

		internal void SetHotTracking( bool hotTracking )
		{
			UIElementButtonState state = hotTracking
				? this.buttonState | UIElementButtonState.UIElementState_HotTracking
				: this.buttonState & ~UIElementButtonState.UIElementState_HotTracking;

			if ( state != this.buttonState )
			{
				this.buttonState = state;
				this.Invalidate( );
			}
		}

		/// <summary>
		/// Draws the button border for its style and mouse state.
		/// </summary>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			Graphics g = drawParams.Graphics;
			Rectangle rect = this.Rect;
			bool pressed = ( this.buttonState & ButtonUIElementBase.Pressed ) == ButtonUIElementBase.Pressed;
			UIElementButtonStyle style = this.ButtonStyle;

			if ( !ButtonUIElementBase.IsFlat( style ) )
			{
				ControlPaint.DrawBorder3D( g, rect, pressed ? Border3DStyle.Sunken : Border3DStyle.Raised );
				return;
			}

			if ( !this.IsButtonStyleMouseActive || this.buttonState == 0 )
				return;

			Color backColor = drawParams.AppearanceData.BackColor;
			Color borderColor = drawParams.AppearanceData.BorderColor3DBase;

			if ( !backColor.IsEmpty )
			{
				using ( SolidBrush brush = new SolidBrush( backColor ) )
					g.FillRectangle( brush, rect );
			}

			if ( !borderColor.IsEmpty )
			{
				using ( Pen pen = new Pen( borderColor ) )
					g.DrawRectangle( pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1 );
			}
			else if ( UIElementButtonStyle.FlatButton == style )
			{
				ControlPaint.DrawBorder3D( g, rect, pressed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner );
			}
		}

		private static bool IsFlat( UIElementButtonStyle style )
		{
			return UIElementButtonStyle.FlatButton == style || UIElementButtonStyle.FlatBorderless == style;
		}
	}

	#endregion // ButtonUIElementBase

	#region ButtonUIElement

	/// <summary>
	/// A button that shows a text in <see cref="TextRect"/>.
	/// </summary>
	public partial class ButtonUIElement : ButtonUIElementBase
	{
		private string text;

		/// <summary>
		/// Initializes a new button.
		/// </summary>
		public ButtonUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>The text on the button.</summary>
		public string Text
		{
			get { return this.text; }
			set
			{
				if ( value != this.text )
				{
					this.text = value;
					this.DirtyChildElements( );
				}
			}
		}

		/// <summary>The area the text is drawn in.</summary>
		public virtual Rectangle TextRect
		{
			get
			{
				Rectangle rect = this.RectInsideBorders;

				rect.Inflate( -2, -1 );
				return rect;
			}
		}

		/// <summary>
		/// Replaces the children with one text element in <see cref="TextRect"/>.
		/// </summary>
		protected override void PositionChildElements( )
		{
			TextUIElement textElement = (TextUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( TextUIElement ), true );

			if ( null == textElement )
				textElement = new TextUIElement( this, null );

			this.ChildElements.Clear( );

			textElement.Text = this.text;
			textElement.Rect = this.TextRect;
			this.ChildElements.Add( textElement );
		}
	}

	#endregion // ButtonUIElement

	#region TextUIElement

	/// <summary>
	/// Draws a text with its parent's appearance (font, colour, alignment, trimming).
	/// </summary>
	public partial class TextUIElement : UIElement
	{
		private string text;
		private bool multiLine;

		/// <summary>
		/// Initializes a new text element.
		/// </summary>
		public TextUIElement( UIElement parent, string text ) : base( parent )
		{
			this.text = text;
		}

		/// <summary>The text.</summary>
		public string Text
		{
			get { return this.text; }
			set
			{
				if ( value != this.text )
				{
					this.text = value;
					this.Invalidate( );
				}
			}
		}

		/// <summary>True to wrap the text over several lines.</summary>
		public bool MultiLine
		{
			get { return this.multiLine; }
			set { this.multiLine = value; }
		}

		/// <summary>
		/// Draws nothing: the text lies on its parent's background.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws the text.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( null == this.text || this.text.Length == 0 )
				return;

			AppearanceData appData = drawParams.AppearanceData;
			Control control = this.Control;
			Font baseFont = null != control ? control.Font : System.Windows.Forms.Control.DefaultFont;
			Font createdFont = appData.CreateFont( baseFont );
			Color color = appData.ForeColor.IsEmpty ? SystemColors.ControlText : appData.ForeColor;

			if ( null != control && !control.Enabled && !appData.ForeColorDisabled.IsEmpty )
				color = appData.ForeColorDisabled;

			TextFormatFlags flags = TextFormatFlags.NoPrefix | ( this.multiLine ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine );

			switch ( appData.TextHAlign )
			{
				case HAlign.Center: flags |= TextFormatFlags.HorizontalCenter; break;
				case HAlign.Right: flags |= TextFormatFlags.Right; break;
			}

			switch ( appData.TextVAlign )
			{
				case VAlign.Top: break;
				case VAlign.Bottom: flags |= TextFormatFlags.Bottom; break;
				default: flags |= TextFormatFlags.VerticalCenter; break;
			}

			if ( TextTrimming.None != appData.TextTrimming )
				flags |= TextFormatFlags.EndEllipsis;

			TextRenderer.DrawText( drawParams.Graphics, this.text, null != createdFont ? createdFont : baseFont, this.Rect, color, flags );

			if ( null != createdFont )
				createdFont.Dispose( );
		}
	}

	#endregion // TextUIElement

	#region ImageUIElement

	/// <summary>
	/// Draws an image, at its size in the middle of the element or scaled to the element.
	/// </summary>
	public partial class ImageUIElement : UIElement
	{
		private Image image;
		private bool scaled;

		/// <summary>
		/// Initializes a new image element.
		/// </summary>
		public ImageUIElement( UIElement parent, Image image ) : base( parent )
		{
			this.image = image;
		}

		/// <summary>The image.</summary>
		public Image Image
		{
			get { return this.image; }
			set
			{
				if ( value != this.image )
				{
					this.image = value;
					this.Invalidate( );
				}
			}
		}

		/// <summary>True to scale the image to the element.</summary>
		public bool Scaled
		{
			get { return this.scaled; }
			set { this.scaled = value; }
		}

		/// <summary>
		/// Draws nothing: the image lies on its parent's background.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws the image.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( null == this.image )
				return;

			Rectangle rect = this.Rect;

			if ( !this.scaled )
			{
				Rectangle target = new Rectangle( 0, 0, this.image.Width, this.image.Height );

				DrawUtility.AdjustHAlign( HAlign.Center, ref target, rect );
				DrawUtility.AdjustVAlign( VAlign.Middle, ref target, rect );
				rect = target;
			}

			drawParams.Graphics.DrawImage( this.image, rect );
		}
	}

	#endregion // ImageUIElement
}
