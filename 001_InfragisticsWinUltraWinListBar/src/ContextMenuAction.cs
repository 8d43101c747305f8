namespace Infragistics.Win.UltraWinListBar
{

	/// <summary>
	///  The default context menus that UltraListBar knows about.
	/// </summary>
	/// <remarks>
	/// <p class="body">Note that the actions listed can represent both a 'Group' Context Menu or a 'Item' Context Menu. It all depends on what the current context is. In other words if the user right-clicks a Group they will generate a context menu with a command composed of ContextMenu[GroupContextMenu] where GroupContextMenu is from this enumeration. On the other hand if the user right-clicks an Item the context menu will have a command composed of ContextMenu[ItemContextMenu] where ItemContextMenu is from this enumeration.</p>
	/// </remarks>
	public enum ContextMenuAction
	{
		/// <summary>
		/// Represents the Group Context Menu 'Remove Group' menu item.
		/// </summary>
		RemoveGroup = 0,

		/// <summary>
		/// Represents the Group Context Menu 'Add New Group' menu item.
		/// </summary>
		AddGroup = 1,

		/// <summary>
		/// Represents the Item Context Menu 'Remove Item' menu item.
		/// </summary>
		RemoveItem = 2,

		/// <summary>
		/// Represents the Item Context Menu 'Add New Item' menu item.
		/// </summary>
		AddItem = 3,

		/// <summary>
		/// Represents the Item Context Menu 'View Large Icons' and 'View Small Icons' menu items.
		/// </summary>
		/// <remarks>
		/// <p class="body">This value represents the "View Large Icons" or "View Small Icons", depending on the current Style.</p>
		/// </remarks>
		LargeIcons = 4
	}
}
