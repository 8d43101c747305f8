#region Using directives

using System;
using Infragistics.Shared;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// The collection of <see cref="Item"/> objects of a <see cref="Group"/>.
	/// </summary>
	[Serializable()]
	public class ItemsCollection : KeyedSubObjectsCollectionBase
	{
		#region Private Members

		/// <summary>
		/// Not streamed: the deserialized group binds its collection again through InitGroup.
		/// </summary>
		[NonSerialized()]
		private Group group = null;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ItemsCollection"/> instance.
		/// </summary>
		/// <param name="group">The owning group.</param>
		public ItemsCollection( Group group )
		{
			this.group = group;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns the owning group.
		/// </summary>
		public Group Group
		{
			get { return this.group; }
		}

		/// <summary>
		/// Returns the item at the index.
		/// </summary>
		public Item this[ int index ]
		{
			get { return (Item)this.GetItem( index ); }
		}

		/// <summary>
		/// Returns the item with the key.
		/// </summary>
		public Item this[ string key ]
		{
			get { return (Item)this.GetItem( key ); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds a new item without a key or text, and returns it.
		/// </summary>
		/// <returns>The new item.</returns>
		public Item Add( )
		{
			Item item = new Item( );

			this.Add( item );

			return item;
		}

		/// <summary>
		/// Adds a new item with the key and text, and returns it.
		/// </summary>
		/// <param name="key">Unique key of the item.</param>
		/// <param name="text">Text of the item.</param>
		/// <returns>The new item.</returns>
		public Item Add( string key, string text )
		{
			Item item = new Item( key, text );

			this.Add( item );

			return item;
		}

		/// <summary>
		/// Adds an item built elsewhere (as designer code does).
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>The index of the item.</returns>
		public int Add( Item item )
		{
			int index = this.InternalAdd( item );

			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			item.InitGroup( this.group );

			this.NotifyPropChange( PropertyIds.Items );

			return index;
		}

		/// <summary>
		/// Adds the items in order.
		/// </summary>
		/// <param name="items">The items.</param>
		public void AddRange( Item[ ] items )
		{
			foreach ( Item item in items )
				this.Add( item );
		}

		/// <summary>
		/// Removes an item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void Remove( Item item )
		{
			if ( !this.InternalRemove( item ) )
				return;

			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			item.InitGroup( null );

			this.NotifyPropChange( PropertyIds.Items );
		}

		/// <summary>
		/// Removes every item.
		/// </summary>
		public void Clear( )
		{
			foreach ( Item item in this )
			{
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				item.InitGroup( null );
			}

			this.InternalClear( );

			this.NotifyPropChange( PropertyIds.Items );
		}

		/// <summary>
		/// Binds the collection and its items to a group, after the group was deserialized or bound to a control.
		/// </summary>
		/// <param name="group">The owning group.</param>
		internal void InitGroup( Group group )
		{
			this.group = group;

			foreach ( Item item in this )
			{
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				item.InitGroup( group );
			}
		}

		#endregion // Methods

		#region Base Class Overrides

		/// <summary>
		/// Passes on a change of one of the items.
		/// </summary>
		/// <param name="propChangeInfo">Object describing the change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			this.NotifyPropChange( PropertyIds.Item, propChangeInfo );
		}

		/// <summary>
		/// Disposes the items.
		/// </summary>
		protected override void OnDispose( )
		{
			foreach ( Item item in this )
			{
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				item.Dispose( );
			}

			this.InternalClear( );
		}

		#endregion // Base Class Overrides
	}
}
