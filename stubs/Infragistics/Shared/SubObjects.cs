// Stand-in for the Infragistics.Shared assembly: disposable, keyed and notifying sub-objects and their collections.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Infragistics.Shared
{
	#region PropChangeInfo

	/// <summary>
	/// Describes a property change: the object that changed, which property, and the change that caused it.
	/// </summary>
	public partial class PropChangeInfo
	{
		private object source;
		private Enum propId;
		private PropChangeInfo trigger;

		/// <summary>
		/// Initializes a new <see cref="PropChangeInfo"/>.
		/// </summary>
		/// <param name="source">The object whose property changed.</param>
		/// <param name="propId">Identifies the property.</param>
		/// <param name="trigger">The change of a sub-object that caused this one, or null.</param>
		public PropChangeInfo( object source, Enum propId, PropChangeInfo trigger )
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		/// <summary>
		/// The object whose property changed.
		/// </summary>
		public object Source
		{
			get { return this.source; }
		}

		/// <summary>
		/// Identifies the property that changed.
		/// </summary>
		public Enum PropId
		{
			get { return this.propId; }
		}

		/// <summary>
		/// The change of a sub-object that caused this one, or null.
		/// </summary>
		public PropChangeInfo Trigger
		{
			get { return this.trigger; }
		}
	}

	/// <summary>
	/// Handles a property change of a sub-object.
	/// </summary>
	/// <param name="propChange">Describes the change.</param>
	public delegate void SubObjectPropChangeEventHandler( PropChangeInfo propChange );

	#endregion // PropChangeInfo

	#region DisposableObject

	/// <summary>
	/// An object that releases what it holds once, when it is disposed.
	/// </summary>
	[Serializable]
	public abstract partial class DisposableObject : IDisposable
	{
		private bool disposed = false;

		/// <summary>
		/// True once <see cref="Dispose"/> has run.
		/// </summary>
		public bool Disposed
		{
			get { return this.disposed; }
		}

		/// <summary>
		/// Releases what the object holds; later calls do nothing.
		/// </summary>
		public void Dispose( )
		{
			if ( this.disposed )
				return;

			this.disposed = true;
			this.OnDispose( );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Called once from <see cref="Dispose"/>.
		/// </summary>
		protected virtual void OnDispose( )
		{
		}

		/// <summary>
		/// Returns a deep copy of a serializable object, made by streaming it out and back in.
		/// </summary>
		/// <param name="value">The object to copy.</param>
		/// <param name="binder">Maps the streamed type names back to types, or null.</param>
		/// <returns>The copy.</returns>
		public static object CloneSerializableObject( object value, SerializationBinder binder )
		{
			if ( null == value )
				return null;

			BinaryFormatter formatter = new BinaryFormatter( );

			using ( MemoryStream stream = new MemoryStream( ) )
			{
				formatter.Serialize( stream, value );
				stream.Position = 0;

				formatter.Binder = binder;
				return formatter.Deserialize( stream );
			}
		}

		/// <summary>
		/// Returns true when the assembly of <paramref name="type"/> is signed with the same public key as this one.
		/// </summary>
		public static bool HasSamePublicKey( Type type )
		{
			byte[ ] mine = typeof( DisposableObject ).Assembly.GetName( ).GetPublicKeyToken( ) ?? new byte[ 0 ];
			byte[ ] theirs = type.Assembly.GetName( ).GetPublicKeyToken( ) ?? new byte[ 0 ];

			if ( mine.Length != theirs.Length )
				return false;

			for ( int i = 0; i < mine.Length; i++ )
			{
				if ( mine[ i ] != theirs[ i ] )
					return false;
			}

			return true;
		}
	}

	#endregion // DisposableObject

	#region SubObjectBase

	/// <summary>
	/// A sub-object that tells its listeners when one of its properties changes.
	/// </summary>
	[Serializable]
	public abstract partial class SubObjectBase : DisposableObject
	{
		[NonSerialized]
		private SubObjectPropChangeEventHandler subObjectPropChanged;

		[NonSerialized]
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		private object tag;

		/// <summary>
		/// Raised after a property of this object, or of a sub-object it listens to, has changed.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.subObjectPropChanged += value; }
			remove { this.subObjectPropChanged -= value; }
		}

		/// <summary>
		/// Extra data the application keeps with the object.
		/// </summary>
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Returns true when <see cref="Tag"/> holds a value.
		/// </summary>
		protected internal bool ShouldSerializeTag( )
		{
			return null != this.tag;
		}

		/// <summary>
		/// The handler this object subscribes to the change events of its sub-objects; it calls
		/// <see cref="OnSubObjectPropChanged"/>. The same instance is returned every time, so it can be unsubscribed.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// Called when a sub-object this object listens to has changed.
		/// </summary>
		/// <param name="propChange">Describes the change.</param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
		}

		/// <summary>
		/// Tells the listeners that a property of this object has changed.
		/// </summary>
		/// <param name="propId">Identifies the property.</param>
		protected void NotifyPropChange( Enum propId )
		{
			this.NotifyPropChange( propId, null );
		}

		/// <summary>
		/// Tells the listeners that a property of this object has changed because a sub-object changed.
		/// </summary>
		/// <param name="propId">Identifies the property.</param>
		/// <param name="trigger">The change of the sub-object, or null.</param>
		protected void NotifyPropChange( Enum propId, PropChangeInfo trigger )
		{
			this.RaisePropChanged( new PropChangeInfo( this, propId, trigger ) );
		}

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> with the given description.
		/// </summary>
		protected void RaisePropChanged( PropChangeInfo propChange )
		{
			SubObjectPropChangeEventHandler handler = this.subObjectPropChanged;

			if ( null != handler )
				handler( propChange );
		}
	}

	#endregion // SubObjectBase

	#region KeyedSubObjectBase

	/// <summary>
	/// A sub-object that may carry a key, unique within its primary collection.
	/// </summary>
	[Serializable]
	public abstract partial class KeyedSubObjectBase : SubObjectBase
	{
		private string key;

		[NonSerialized]
		private KeyedSubObjectsCollectionBase primaryCollection;

		/// <summary>
		/// Initializes a new object without a key.
		/// </summary>
		protected KeyedSubObjectBase( )
		{
		}

		/// <summary>
		/// Initializes a new object with a key.
		/// </summary>
		/// <param name="key">The key.</param>
		protected KeyedSubObjectBase( string key )
		{
			this.key = key;
		}

		/// <summary>
		/// The key. It must be unique (ignoring case) within the primary collection.
		/// </summary>
		public string Key
		{
			get { return this.key; }
			set
			{
				if ( value == this.key )
					return;

				if ( null != this.primaryCollection && null != value && value.Length > 0 )
				{
					KeyedSubObjectBase other = this.primaryCollection.Find( value );

					if ( null != other && other != this )
						throw new ArgumentException( string.Format( "The key '{0}' is already used in this collection.", value ) );
				}

				this.key = value;
			}
		}

		/// <summary>
		/// The collection in which the key must be unique.
		/// </summary>
		public KeyedSubObjectsCollectionBase PrimaryCollection
		{
			get { return this.primaryCollection; }
			set { this.primaryCollection = value; }
		}

		/// <summary>
		/// Returns true when the object has a key.
		/// </summary>
		protected internal bool ShouldSerializeKey( )
		{
			return null != this.key && this.key.Length > 0;
		}

		/// <summary>
		/// Returns the key, or the type name when there is none.
		/// </summary>
		public override string ToString( )
		{
			return this.ShouldSerializeKey( ) ? this.key : this.GetType( ).Name;
		}
	}

	#endregion // KeyedSubObjectBase

	#region KeyedSubObjectsCollectionBase

	/// <summary>
	/// An ordered collection of keyed sub-objects that can be looked up by index or key.
	/// </summary>
	[Serializable]
	public abstract partial class KeyedSubObjectsCollectionBase : SubObjectBase, ICollection
	{
		private ArrayList list = new ArrayList( );

		/// <summary>
		/// Number of objects in the collection.
		/// </summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>
		/// Returns the position of <paramref name="value"/>, or -1.
		/// </summary>
		public int IndexOf( object value )
		{
			return this.list.IndexOf( value );
		}

		/// <summary>
		/// Returns true when an object with the key (ignoring case) is in the collection.
		/// </summary>
		public bool Exists( string key )
		{
			return null != this.Find( key );
		}

		/// <summary>
		/// Enumerates the objects in order.
		/// </summary>
		public IEnumerator GetEnumerator( )
		{
			return this.list.GetEnumerator( );
		}

		/// <summary>
		/// Returns the object at <paramref name="index"/>.
		/// </summary>
		protected KeyedSubObjectBase GetItem( int index )
		{
			return (KeyedSubObjectBase)this.list[ index ];
		}

		/// <summary>
		/// Returns the object with the key (ignoring case); throws when there is none.
		/// </summary>
		protected KeyedSubObjectBase GetItem( string key )
		{
			KeyedSubObjectBase value = this.Find( key );

			if ( null == value )
				throw new ArgumentException( string.Format( "No object in this collection has the key '{0}'.", key ) );

			return value;
		}

		internal KeyedSubObjectBase Find( string key )
		{
			if ( null == key || key.Length == 0 )
				return null;

			foreach ( KeyedSubObjectBase value in this.list )
			{
				if ( string.Equals( value.Key, key, StringComparison.OrdinalIgnoreCase ) )
					return value;
			}

			return null;
		}

		/// <summary>
		/// Appends an object. Its key must not be in use, and the collection becomes its primary collection
		/// when it has none.
		/// </summary>
		/// <returns>The position of the object.</returns>
		protected int InternalAdd( KeyedSubObjectBase value )
		{
			if ( null == value )
				throw new ArgumentNullException( "value" );

			if ( this.list.Contains( value ) )
				return this.list.IndexOf( value );

			if ( value.ShouldSerializeKey( ) && this.Exists( value.Key ) )
				throw new ArgumentException( string.Format( "The key '{0}' is already used in this collection.", value.Key ) );

			if ( null == value.PrimaryCollection )
				value.PrimaryCollection = this;

			return this.list.Add( value );
		}

		/// <summary>
		/// Removes an object; returns false when it was not in the collection.
		/// </summary>
		protected bool InternalRemove( KeyedSubObjectBase value )
		{
			int index = this.list.IndexOf( value );

			if ( index < 0 )
				return false;

			this.list.RemoveAt( index );

			if ( value.PrimaryCollection == this )
				value.PrimaryCollection = null;

			return true;
		}

		/// <summary>
		/// Removes every object.
		/// </summary>
		protected void InternalClear( )
		{
			foreach ( KeyedSubObjectBase value in this.list )
			{
				if ( value.PrimaryCollection == this )
					value.PrimaryCollection = null;
			}

			this.list.Clear( );
		}

		#region ICollection

		void ICollection.CopyTo( Array array, int index )
		{
			this.list.CopyTo( array, index );
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this.list.SyncRoot; }
		}

		#endregion // ICollection
	}

	#endregion // KeyedSubObjectsCollectionBase
}
