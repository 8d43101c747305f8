/*
 * Builds a window with a list bar docked on the left, holding a three-item Mail group and a
 * small-icon Folders group, and a label that reports each group or item selection. Main runs the
 * form and returns 0, or prints the message and returns 1 when a LicenseException is thrown.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListBar;

#endregion // Using directives

namespace Example
{
	/// <summary>
	/// A form with an UltraListBar docked on its left: a Mail group and a Folders group of items.
	/// </summary>
	public class MainForm : Form
	{
		private UltraListBar listBar;
		private Label status;

		public MainForm()
		{
			this.Text = "UltraListBar example";
			this.ClientSize = new System.Drawing.Size( 480, 320 );

			this.status = new Label();
			this.status.Dock = DockStyle.Fill;
			this.status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// The list bar's constructor checks its licence.
			this.listBar = new UltraListBar();
			this.listBar.Dock = DockStyle.Left;
			this.listBar.Width = 140;

			Group mail = this.listBar.Groups.Add( "mail", "Mail" );
			mail.Items.Add( "inbox", "Inbox" );
			mail.Items.Add( "sent", "Sent Items" );
			mail.Items.Add( "drafts", "Drafts" );

			Group folders = this.listBar.Groups.Add( "folders", "Folders" );
			folders.Style = Style.SmallIcons;
			folders.Items.Add( "documents", "Documents" );
			folders.Items.Add( "pictures", "Pictures" );

			this.listBar.GroupSelected += new GroupEventHandler( this.OnGroupSelected );
			this.listBar.ItemSelected += new ItemEventHandler( this.OnItemSelected );

			// The list bar is added last so docking places it on the left edge first; the Fill
			// label then takes only the remaining space.
			this.Controls.Add( this.status );
			this.Controls.Add( this.listBar );
		}

		private void OnGroupSelected( object sender, GroupEventArgs e )
		{
			this.status.Text = "Group: " + e.Group.Text;
		}

		private void OnItemSelected( object sender, ItemEventArgs e )
		{
			// Names the owning group too, e.g. "Item: Sent Items (Mail)".
			this.status.Text = "Item: " + e.Item.Text + " (" + e.Item.Group.Text + ")";
		}
	}

	public static class Program
	{
		[STAThread]
		public static int Main()
		{
			Application.EnableVisualStyles();

			try
			{
				// The form is built inside the try, so a LicenseException from its constructor is
				// caught below.
				Application.Run( new MainForm() );
				return 0;
			}
			catch ( LicenseException ex )
			{
				Console.WriteLine( "The list bar's licence check refused: " + ex.Message );
				return 1;
			}
		}
	}
}
