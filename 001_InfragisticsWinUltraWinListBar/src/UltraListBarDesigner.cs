/*
 * Provides design-time support for UltraListBar through designer verbs and a smart-tag action
 * list. The first read of Verbs appends Add Group, Add Item and Remove Group to the base verbs.
 * Add Item and Remove Group are enabled only while a selected group exists and can be modified.
 * Initialize subscribes to GroupSelected so that this enabled state follows the selection, and
 * Dispose removes that subscription. The nested action list calls back into the designer's private
 * handlers, so verbs and smart tags share the same add logic.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.Design;
using Infragistics.Shared;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinListBar
{
	[ PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust"),
	  PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class UltraListBarDesigner : UltraControlDesigner
	{
		/// <summary>
		/// Becomes true once the custom verbs are appended, so later reads of Verbs don't add them
		/// a second time.
		/// </summary>
		private bool customVerbsAdded = false;
		/// <summary>
		/// These references are kept so SetVerbsEnabledStatus can toggle the verbs; they stay null
		/// until Verbs is first read, which is why that method checks for null.
		/// </summary>
		private DesignerVerb addItemVerb = null;
		private DesignerVerb removeGroupVerb = null;

		private DesignerActionListCollection actionLists;

		public UltraListBar ListBar { get { return this.Control as UltraListBar; } }

		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbs = base.Verbs;

				// If the base returns null, nothing is added and the flag stays false, so the next
				// read tries again.
				if (!this.customVerbsAdded &&
					verbs != null)
				{
					// No reference to the Add Group verb is kept, so it is never disabled.
					verbs.Add(new DesignerVerb(SR.GetString("GroupContextMenuAddGroup"), new EventHandler(this.AddGroup)));
					this.addItemVerb = new DesignerVerb(SR.GetString("GroupContextMenuAddItem"), new EventHandler(this.AddItem));
					verbs.Add(this.addItemVerb);
					this.removeGroupVerb = new DesignerVerb(SR.GetString("GroupContextMenuRemoveGroup"), new EventHandler(this.RemoveGroup));
					verbs.Add(this.removeGroupVerb);

					// initialze the enabled statases of the verbs.
					//
					SetVerbsEnabledStatus();

					this.customVerbsAdded = true;
				}

				return verbs;
			}
		}

		private void AddGroup( object sender, EventArgs e )
		{
		    this.ListBar.Groups.Add();
		}

		/// <summary>
		/// Removes the selected group only while at least two groups exist; with a single group it
		/// shows an error box instead.
		/// </summary>
		private void RemoveGroup( object sender, EventArgs e )
		{
            // Don't allow the last group to be removed
            if (this.ListBar.Groups.Count > 1)
            {
                this.ListBar.Groups.Remove(this.ListBar.SelectedGroup);
            }
			else
			{
                MessageBox.Show(SR.GetString("LDR_UltraListBar_CantDeleteCurrentGroup_Message"),
                    SR.GetString("LDR_UltraListBar_CantDeleteCurrentGroup_Title"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void AddItem( object sender, EventArgs e )
		{
			this.ListBar.SelectedGroup.Items.Add();
		}

		private void SetVerbsEnabledStatus()
		{
			UltraListBar listBar = this.ListBar;
			// With no selected group, or one whose CanBeModified is false, both Add Item and
			// Remove Group are disabled.
			bool enableVerbs = listBar.SelectedGroup != null && listBar.SelectedGroup.CanBeModified;

			if (this.addItemVerb != null)
		      this.addItemVerb.Enabled = enableVerbs;

			if (this.removeGroupVerb != null)
			  this.removeGroupVerb.Enabled = enableVerbs;
		}

        /// <summary>
        /// Removing a new delegate instance works because delegates compare equal by target and
        /// method, which matches the one added in Initialize.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            
            if (this.ListBar != null)            
                this.ListBar.GroupSelected -= new GroupEventHandler(this.OnGroupSelected);            

            base.Dispose(disposing);
        }

		private void OnGroupSelected( object sender, GroupEventArgs e )
		{
			this.SetVerbsEnabledStatus();
		}

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			if (this.ListBar != null)
				this.ListBar.GroupSelected += new GroupEventHandler(this.OnGroupSelected);
		}

		#region ActionLists

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// Built once on first access and reused after that.
				if ( this.actionLists == null )
				{
					this.actionLists = new DesignerActionListCollection(  );
					this.actionLists.Add( new UltraListBarActionList( this.Control as UltraListBar ) );
				}
				return this.actionLists;
			}
		}

		[PermissionSet( SecurityAction.LinkDemand, Name = "FullTrust" ),
		 PermissionSet( SecurityAction.InheritanceDemand, Name = "FullTrust" )]
		public class UltraListBarActionList : Infragistics.Win.Design.UltraActionListBase<UltraListBar>
		{
			public UltraListBarActionList( UltraListBar product )
				: base( product )
			{
			}

			/// <summary>
			/// Dock, Add Group and Edit Groups are always offered; Add Item appears only when the
			/// selected group exists and can be modified, the same rule that enables the verb.
			/// </summary>
			protected override void CreateActionItems( DesignerActionItemCollection actionItems )
			{
				this.AddActionPropertyItem( actionItems, "Dock",
					SR.GetString( "UltraListBarActionList_P_Dock_DisplayName" ),
					"Dock" );

				this.AddActionMethodItem( actionItems, this, "AddGroup",
					SR.GetString( "UltraListBarActionList_M_AddGroup_DisplayName" ),
					this.GetCategory( "Groups" ),
					SR.GetString( "UltraListBarActionList_M_AddGroup_Description" ) );

				if ( this.Designer != null )
				{
					if ( this.Designer.Component != null )
					{
						UltraListBar listbar = this.Designer.Component as UltraListBar;
						if ( null != listbar.SelectedGroup && listbar.SelectedGroup.CanBeModified )
						{
							this.AddActionMethodItem( actionItems, this, "AddItem",
								SR.GetString( "UltraListBarActionList_M_AddItem_DisplayName" ),
								this.GetCategory( "Groups" ),
								SR.GetString( "UltraListBarActionList_M_AddItem_Description" ) );
						}
					}
				}

				this.AddActionMethodItem( actionItems, this, "EditGroups",
					SR.GetString( "UltraListBarActionList_M_EditGroups_DisplayName" ),
					this.GetCategory( "Groups" ),
					SR.GetString( "UltraListBarActionList_M_EditGroups_Description" ) );
			}

			/// <summary>
			/// Gets and sets the Dock property of the control through the base helpers instead of
			/// touching the control directly.
			/// </summary>
			public DockStyle Dock
			{
				get	{return GetValueTypeValue<DockStyle>( "Dock" );}
				set	{this.SetValue( "Dock", value, true );}
			}

			/// <summary>
			/// A nested class may call the designer's private handlers, so the smart tag and the
			/// verb share one code path.
			/// </summary>
			public void AddGroup()
			{
				UltraListBarDesigner designer = this.Designer as UltraListBarDesigner;
				if ( designer != null )
					designer.AddGroup( this, EventArgs.Empty );
			}

			public void AddItem()
			{
				UltraListBarDesigner designer = this.Designer as UltraListBarDesigner;
				if ( designer != null )
					designer.AddItem( this, EventArgs.Empty );
			}

			/// <summary>
			/// Opens the type editor for the Groups property of the control.
			/// </summary>
			public void EditGroups()
			{
				this.ShowUITypeEditor( "Groups" );
			}
		}
		#endregion //ActionLists
	}
}
