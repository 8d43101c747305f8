// Stand-in for the Infragistics.Win assembly: the base of the controls and the About box editor.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region UltraControlBase

	/// <summary>
	/// A control drawn by an element tree: it paints through its control element, passes mouse input to it,
	/// and turns property changes into <see cref="OnPropertyChanged"/> calls.
	/// </summary>
	public abstract partial class UltraControlBase : Control, IUltraControl
	{
		private bool useFlatMode = false;

		/// <summary>
		/// Raised after a property of the control has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The element that covers the control.
		/// </summary>
		protected abstract ControlUIElementBase ControlUIElement { get; }

		/// <summary>
		/// True to draw the control flat.
		/// </summary>
		[DefaultValue( false )]
		public bool UseFlatMode
		{
			get { return this.useFlatMode; }
			set
			{
				if ( value != this.useFlatMode )
				{
					this.useFlatMode = value;
					this.OnPropertyChanged( new PropertyChangedEventArgs( "UseFlatMode" ) );
					this.Invalidate( );
				}
			}
		}

		/// <summary>
		/// True when the control is drawn flat.
		/// </summary>
		[Browsable( false )]
		public bool UseFlatModeResolved
		{
			get { return this.useFlatMode; }
		}

		bool IUltraControl.IsFlatMode
		{
			get { return this.UseFlatModeResolved; }
		}

		/// <summary>
		/// Tells the control that one of its properties has changed.
		/// </summary>
		protected void NotifyPropChange( Enum propId )
		{
			this.NotifyPropChange( propId, null );
		}

		/// <summary>
		/// Tells the control that one of its properties has changed because a sub-object changed.
		/// </summary>
		protected void NotifyPropChange( Enum propId, PropChangeInfo trigger )
		{
			this.OnPropertyChanged( new PropertyChangedEventArgs( propId.ToString( ) ) );

			if ( this.IsHandleCreated && !this.IsDisposed )
				this.Invalidate( );
		}

		/// <summary>
		/// Raises <see cref="PropertyChanged"/>.
		/// </summary>
		protected virtual void OnPropertyChanged( PropertyChangedEventArgs e )
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;

			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// Returns true when the point should take the mouse at design time. None does by default.
		/// </summary>
		protected virtual bool IsPointDesignTimeActive( Point point )
		{
			return false;
		}

		internal bool IsPointDesignTimeActiveInternal( Point point )
		{
			return this.IsPointDesignTimeActive( point );
		}

		/// <summary>
		/// Draws the control element over the client area.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			ControlUIElementBase element = this.ControlUIElement;

			if ( null == element )
				return;

			element.Rect = this.ClientRectangle;
			element.Draw( e.Graphics, e.ClipRectangle );
		}

		/// <summary>
		/// Passes the press to the elements.
		/// </summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );

			if ( null != this.ControlUIElement )
				this.ControlUIElement.ProcessMouseDown( e );
		}

		/// <summary>
		/// Passes the move to the elements.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );

			if ( null != this.ControlUIElement )
				this.ControlUIElement.ProcessMouseMove( e );
		}

		/// <summary>
		/// Passes the release to the elements.
		/// </summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );

			if ( null != this.ControlUIElement )
				this.ControlUIElement.ProcessMouseUp( e );
		}

		/// <summary>
		/// Ends hot tracking when the mouse leaves.
		/// </summary>
		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave( e );

			if ( null != this.ControlUIElement )
				this.ControlUIElement.ProcessMouseLeave( );
		}
	}

	#endregion // UltraControlBase

	#region AboutDialogEditor

	/// <summary>
	/// The editor of a control's About property: shows the name and version of the control's assembly.
	/// </summary>
	public partial class AboutDialogEditor : UITypeEditor
	{
		/// <summary>
		/// The About box is a modal dialog.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle( System.ComponentModel.ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Shows the About box; the value is returned unchanged.
		/// </summary>
		public override object EditValue( System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			Type type = null != context && null != context.Instance ? context.Instance.GetType( ) : typeof( UltraControlBase );
			AssemblyName name = type.Assembly.GetName( );

			MessageBox.Show( string.Format( "{0}\n{1} {2}", type.Name, name.Name, name.Version ), type.Name,
				MessageBoxButtons.OK, MessageBoxIcon.Information );

			return value;
		}
	}

	#endregion // AboutDialogEditor
}
