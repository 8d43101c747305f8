/*
 * These tests exercise the Infragistics list bar library without showing a control. Constructing
 * UltraListBar fails its licence check, while Group, Item and GroupsCollection work on their own.
 * The tests cover keyed item collections and how an item's property change reaches its group as a
 * chain of change infos. They also cover cloning a groups collection through the serialization
 * Binder and the Binder's own type mapping. The last two check the designer's InstanceDescriptor
 * for a selected group and the strings read from the library's resources.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinListBar.Serialization;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Part 001, the list bar library: its licence check, and the jobs that run without a control
	/// (groups and items as the designer's serializer builds them, cloning, the control's strings).
	/// </summary>
	public class ListBarTests
	{
		[Fact]
		public void LicenceCheckRefusesTheListBar()
		{
			LicenseException e = Assert.Throws<LicenseException>( () => new UltraListBar() );

			// The thrown exception names the type that failed the licence check.
			Assert.Equal( typeof( UltraListBar ), e.LicensedType );
		}

		[Fact]
		public void GroupItemsAreAddedFoundByKeyAndRemoved()
		{
			Group group = new Group();
			Item inbox = group.Items.Add( "inbox", "Inbox" );
			Item sent = group.Items.Add( "sent", "Sent Items" );
			Item blank = group.Items.Add();

			Assert.Equal( 3, group.Items.Count );
			// Key lookup ignores case: 'SENT' finds the item added as 'sent', and adding 'Inbox'
			// clashes with 'inbox' and throws.
			Assert.Same( sent, group.Items[ "SENT" ] );
			Assert.Same( group, inbox.Group );
			// Index is the item's position in the collection, so the third item added has index 2.
			Assert.Equal( 2, blank.Index );
			Assert.Throws<ArgumentException>( () => group.Items.Add( "Inbox", "Again" ) );

			// Removing the item detaches it, so its Group becomes null, and the items after it
			// shift down one place.
			group.Items.Remove( inbox );

			Assert.Equal( 2, group.Items.Count );
			Assert.False( group.Items.Exists( "inbox" ) );
			Assert.Null( inbox.Group );
			Assert.Same( sent, group.Items[ 0 ] );
		}

		[Fact]
		public void ItemChangesReachTheGroup()
		{
			Group group = new Group();
			Item item = group.Items.Add( "inbox", "Inbox" );
			PropChangeInfo seen = null;

			// The change arrives as a chain: the group's info is triggered by the Items
			// collection's info, which is triggered by the item's Text change.
			group.SubObjectPropChanged += delegate( PropChangeInfo info ) { seen = info; };
			item.Text = "Mail";

			Assert.NotNull( seen );
			Assert.Same( group, seen.Source );
			Assert.Equal( PropertyIds.Items, seen.PropId );
			Assert.Same( group.Items, seen.Trigger.Source );
			Assert.Same( item, seen.Trigger.Trigger.Source );
			Assert.Equal( PropertyIds.Text, seen.Trigger.Trigger.PropId );
		}

		[Fact]
		public void GroupsCloneWithTheirItemsThroughTheBinder()
		{
			GroupsCollection groups = new GroupsCollection( null );
			Group mail = groups.Add( "mail", "Mail" );
			mail.Items.Add( "inbox", "Inbox" ).LargeImageIndex = 2;
			// Group(true) makes a selected group, and the clone keeps that setting.
			Group folders = new Group( true );
			groups.Add( folders );
			folders.Style = Style.SmallIcons;
			folders.Items.Add( "docs", "Documents" );

			// The groups are serialized and deserialized with the Binder resolving types; 'as'
			// gives null if the result is not a GroupsCollection.
			GroupsCollection clone = DisposableObject.CloneSerializableObject( groups, new Binder() ) as GroupsCollection;

			Assert.NotNull( clone );
			Assert.NotSame( groups, clone );
			Assert.Equal( 2, clone.Count );
			Assert.Equal( "Mail", clone[ "mail" ].Text );
			Assert.Equal( "Inbox", clone[ 0 ].Items[ "inbox" ].Text );
			Assert.Equal( 2, clone[ 0 ].Items[ 0 ].LargeImageIndex );
			Assert.Equal( Style.SmallIcons, clone[ 1 ].Style );
			Assert.True( clone[ 1 ].Selected );
			Assert.Equal( "Documents", clone[ 1 ].Items[ 0 ].Text );
		}

		[Fact]
		public void BinderMapsStreamedNamesOfAnyVersionToThisAssembly()
		{
			Binder binder = new Binder();

			// A streamed name of this assembly with another version binds to this assembly's
			// Group, while a type from a different assembly gets null.
			Assert.Equal( typeof( Group ), binder.BindToType( "Infragistics.Win.UltraWinListBar, Version=9.9.9.9, Culture=neutral, PublicKeyToken=null", "Infragistics.Win.UltraWinListBar.Group" ) );
			Assert.Null( binder.BindToType( "mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", "System.String" ) );
		}

		[Fact]
		public void SelectedGroupIsWrittenAsNewGroupTrue()
		{
			TypeConverter converter = TypeDescriptor.GetConverter( typeof( Group ) );

			// Only a selected group's descriptor carries a constructor argument, so designer code
			// writes new Group(true) for it and new Group() otherwise.
			InstanceDescriptor selected = (InstanceDescriptor)converter.ConvertTo( new Group( true ), typeof( InstanceDescriptor ) );
			InstanceDescriptor plain = (InstanceDescriptor)converter.ConvertTo( new Group(), typeof( InstanceDescriptor ) );

			Assert.Equal( new object[] { true }, selected.Arguments );
			Assert.Empty( plain.Arguments );
		}

		[Fact]
		public void StringsComeFromTheLibrarysResources()
		{
			Assert.Equal( "Group", new Group().Text );
			Assert.Equal( "Add New Group", Resources.GetString( "GroupContextMenuAddGroup" ) );
			// GetString formats extra arguments into the resource text, and a key it does not know
			// comes back unchanged.
			Assert.Equal( "Remove the item 'Inbox'?", Resources.GetString( "RemoveItemDialogMessage", "Inbox" ) );
			Assert.Equal( "No such key", Resources.GetString( "No such key" ) );
		}
	}
}
