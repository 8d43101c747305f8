// Stand-in for the Infragistics.Win.Design assembly: designer bases over the WinForms designer classes.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;

namespace Infragistics.Win.Design
{
	#region UltraControlDesigner

	/// <summary>
	/// Designer of the controls: at design time the mouse goes to the control where the control says the point
	/// is design-time active.
	/// </summary>
	public partial class UltraControlDesigner : ControlDesigner
	{
		/// <summary>
		/// Asks the control whether the point (in screen coordinates) takes the mouse at design time.
		/// </summary>
		protected override bool GetHitTest( Point point )
		{
			UltraControlBase control = this.Control as UltraControlBase;

			if ( null == control )
				return base.GetHitTest( point );

			return control.IsPointDesignTimeActiveInternal( control.PointToClient( point ) );
		}
	}

	#endregion // UltraControlDesigner

	#region UltraActionListBase

	/// <summary>
	/// A smart-tag action list of a product; the derived list fills in its items.
	/// </summary>
	/// <typeparam name="T">The product's type.</typeparam>
	public abstract partial class UltraActionListBase<T> : DesignerActionList where T : class, IComponent
	{
		private T product;

		/// <summary>
		/// Initializes the action list of a product.
		/// </summary>
		protected UltraActionListBase( T product ) : base( product )
		{
			this.product = product;
		}

		/// <summary>The product.</summary>
		protected T Product
		{
			get { return this.product; }
		}

		/// <summary>The designer of the product, or null.</summary>
		protected IDesigner Designer
		{
			get
			{
				IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;

				return null != host ? host.GetDesigner( this.product ) : null;
			}
		}

		/// <summary>
		/// Returns the items the derived list creates.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems( )
		{
			DesignerActionItemCollection actionItems = new DesignerActionItemCollection( );

			this.CreateActionItems( actionItems );
			return actionItems;
		}

		/// <summary>
		/// Adds the items of the list.
		/// </summary>
		protected abstract void CreateActionItems( DesignerActionItemCollection actionItems );

		/// <summary>
		/// Adds an item that edits a property of the action list.
		/// </summary>
		protected void AddActionPropertyItem( DesignerActionItemCollection actionItems, string memberName, string displayName, string category )
		{
			actionItems.Add( new DesignerActionPropertyItem( memberName, displayName, category ) );
		}

		/// <summary>
		/// Adds an item that calls a method of <paramref name="actionList"/>.
		/// </summary>
		protected void AddActionMethodItem( DesignerActionItemCollection actionItems, DesignerActionList actionList, string memberName, string displayName, string category, string description )
		{
			actionItems.Add( new DesignerActionMethodItem( actionList, memberName, displayName, category, description, true ) );
		}

		/// <summary>
		/// Returns the display name of a category.
		/// </summary>
		protected string GetCategory( string category )
		{
			return SR.GetString( category );
		}

		/// <summary>
		/// Returns the value of a property of the product.
		/// </summary>
		protected TV GetValueTypeValue<TV>( string propertyName ) where TV : struct
		{
			return (TV)TypeDescriptor.GetProperties( this.product )[ propertyName ].GetValue( this.product );
		}

		/// <summary>
		/// Sets a property of the product through its descriptor, so the designer records the change.
		/// </summary>
		/// <param name="propertyName">The property.</param>
		/// <param name="value">The new value.</param>
		/// <param name="refresh">True to rebuild the smart-tag panel afterwards.</param>
		protected void SetValue( string propertyName, object value, bool refresh )
		{
			TypeDescriptor.GetProperties( this.product )[ propertyName ].SetValue( this.product, value );

			if ( refresh )
			{
				DesignerActionUIService service = this.GetService( typeof( DesignerActionUIService ) ) as DesignerActionUIService;

				if ( null != service )
					service.Refresh( this.product );
			}
		}

		/// <summary>
		/// Opens the editor of a property of the product.
		/// </summary>
		protected void ShowUITypeEditor( string propertyName )
		{
			PropertyDescriptor property = TypeDescriptor.GetProperties( this.product )[ propertyName ];
			UITypeEditor editor = null != property ? property.GetEditor( typeof( UITypeEditor ) ) as UITypeEditor : null;

			if ( null == editor )
				return;

			EditorContext context = new EditorContext( this.product, property );
			object oldValue = property.GetValue( this.product );
			object newValue = editor.EditValue( context, context, oldValue );

			if ( newValue != oldValue && !property.IsReadOnly )
				property.SetValue( this.product, newValue );
		}

		#region EditorContext

		/// <summary>
		/// What a type editor opened from the action list is given: the product and property being edited, and a
		/// service that shows the editor's dialogs and drop-downs.
		/// </summary>
		private sealed class EditorContext : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			private IComponent component;
			private PropertyDescriptor property;
			private Form dropDownForm;

			public EditorContext( IComponent component, PropertyDescriptor property )
			{
				this.component = component;
				this.property = property;
			}

			public IContainer Container
			{
				get { return null != this.component.Site ? this.component.Site.Container : null; }
			}

			public object Instance
			{
				get { return this.component; }
			}

			public PropertyDescriptor PropertyDescriptor
			{
				get { return this.property; }
			}

			public bool OnComponentChanging( )
			{
				IComponentChangeService service = this.GetService( typeof( IComponentChangeService ) ) as IComponentChangeService;

				if ( null != service )
					service.OnComponentChanging( this.component, this.property );

				return true;
			}

			public void OnComponentChanged( )
			{
				IComponentChangeService service = this.GetService( typeof( IComponentChangeService ) ) as IComponentChangeService;

				if ( null != service )
					service.OnComponentChanged( this.component, this.property, null, null );
			}

			public object GetService( Type serviceType )
			{
				if ( serviceType == typeof( IWindowsFormsEditorService ) || serviceType == typeof( ITypeDescriptorContext ) )
					return this;

				return null != this.component.Site ? this.component.Site.GetService( serviceType ) : null;
			}

			public void DropDownControl( Control control )
			{
				using ( Form form = new Form( ) )
				{
					form.FormBorderStyle = FormBorderStyle.None;
					form.ShowInTaskbar = false;
					form.StartPosition = FormStartPosition.Manual;
					form.Location = Cursor.Position;
					form.ClientSize = control.Size;
					form.Controls.Add( control );
					form.Deactivate += delegate { form.Close( ); };

					this.dropDownForm = form;
					form.ShowDialog( );
					this.dropDownForm = null;
					form.Controls.Remove( control );
				}
			}

			public void CloseDropDown( )
			{
				if ( null != this.dropDownForm )
					this.dropDownForm.Close( );
			}

			public DialogResult ShowDialog( Form dialog )
			{
				return dialog.ShowDialog( );
			}
		}

		#endregion // EditorContext
	}

	#endregion // UltraActionListBase
}
