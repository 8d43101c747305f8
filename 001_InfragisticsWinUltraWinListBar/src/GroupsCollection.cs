#region Using directives

using System;
using System.ComponentModel;
using Infragistics.Shared;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// The collection of <see cref="Group"/> objects of an <see cref="UltraListBar"/>.
	/// </summary>
	[Serializable()]
	public class GroupsCollection : KeyedSubObjectsCollectionBase
	{
		#region Private Members

		/// <summary>
		/// Not streamed: a cloned collection is bound to its new control by InitControl.
		/// </summary>
		[NonSerialized()]
		private UltraListBar control = null;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="GroupsCollection"/> instance.
		/// </summary>
		/// <param name="control">The owning control, or null.</param>
		public GroupsCollection( UltraListBar control )
		{
			this.control = control;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns the owning control.
		/// </summary>
		[Browsable( false )]
		public UltraListBar Control
		{
			get { return this.control; }
		}

		/// <summary>
		/// Returns the group at the index.
		/// </summary>
		public Group this[ int index ]
		{
			get { return (Group)this.GetItem( index ); }
		}

		/// <summary>
		/// Returns the group with the key.
		/// </summary>
		public Group this[ string key ]
		{
			get { return (Group)this.GetItem( key ); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds a new group, in the owning control's <see cref="UltraListBar.DefaultStyle"/>, and returns it.
		/// </summary>
		/// <returns>The new group.</returns>
		public Group Add( )
		{
			Group group = new Group( this.control );

			this.Add( group );

			return group;
		}

		/// <summary>
		/// Adds a new group with the key and text, and returns it.
		/// </summary>
		/// <param name="key">Unique key of the group.</param>
		/// <param name="text">Text of the group header.</param>
		/// <returns>The new group.</returns>
		public Group Add( string key, string text )
		{
			Group group = new Group( this.control, key );

			this.Add( group );
			group.Text = text;

			return group;
		}

		/// <summary>
		/// Adds a group built elsewhere (as designer code does) and binds it to the owning control.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>The index of the group.</returns>
		public int Add( Group group )
		{
			int index = this.InternalAdd( group );

			group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			group.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// The group is in the collection before it is bound, so a group streamed as selected can be
			// selected by InitControl.
			group.InitControl( this.control );

			this.NotifyPropChange( PropertyIds.Groups );

			return index;
		}

		/// <summary>
		/// Adds the groups in order.
		/// </summary>
		/// <param name="groups">The groups.</param>
		public void AddRange( Group[ ] groups )
		{
			foreach ( Group group in groups )
				this.Add( group );
		}

		/// <summary>
		/// Removes a group. When it was the selected group, the selection falls back to the first group.
		/// </summary>
		/// <param name="group">The group.</param>
		public void Remove( Group group )
		{
			bool wasSelected = null != this.control && this.control.SelectedGroup == group;

			if ( !this.InternalRemove( group ) )
				return;

			group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if ( wasSelected )
				this.ResetSelection( group );

			this.NotifyPropChange( PropertyIds.Groups );
		}

		/// <summary>
		/// Removes every group.
		/// </summary>
		public void Clear( )
		{
			Group selected = null != this.control && this.Count > 0 ? this.control.SelectedGroup : null;

			foreach ( Group group in this )
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear( );

			if ( null != selected )
				this.ResetSelection( selected );

			this.NotifyPropChange( PropertyIds.Groups );
		}

		/// <summary>
		/// Binds the collection and its groups to a control, after the collection was assigned or cloned.
		/// </summary>
		/// <param name="control">The owning control.</param>
		internal void InitControl( UltraListBar control )
		{
			this.control = control;

			foreach ( Group group in this )
			{
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				group.InitControl( control );
			}
		}

		/// <summary>
		/// A group that was selected explicitly is still the control's selection after its removal, so the
		/// selection is cleared; when the first group was selected only by default, the new first group
		/// is announced instead.
		/// </summary>
		private void ResetSelection( Group removed )
		{
			if ( this.control.SelectedGroup == removed )
				this.control.SetSelectedGroup( null );
			else
				this.control.SelectedGroupChanged( );
		}

		#endregion // Methods

		#region Base Class Overrides

		/// <summary>
		/// Passes on a change of one of the groups.
		/// </summary>
		/// <param name="propChangeInfo">Object describing the change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			this.NotifyPropChange( PropertyIds.Group, propChangeInfo );
		}

		#endregion // Base Class Overrides
	}
}
