#region Using directives

using System;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Provides data for the <see cref="UltraListBar.AfterDefaultContextMenuClicked"/> event.
	/// </summary>
	public class AfterDefaultContextMenuClickArgs : EventArgs
	{
		private object context;
		private ContextMenuAction action;

		/// <summary>
		/// Initializes a new <see cref="AfterDefaultContextMenuClickArgs"/> instance.
		/// </summary>
		/// <param name="context">The <see cref="Group"/> or <see cref="Item"/> the action produced or acted on, or null.</param>
		/// <param name="action">The menu action that was performed.</param>
		public AfterDefaultContextMenuClickArgs( object context, ContextMenuAction action )
		{
			this.context = context;
			this.action = action;
		}

		/// <summary>
		/// Returns the <see cref="Group"/> or <see cref="Item"/> the action produced or acted on, or null.
		/// </summary>
		public object Context
		{
			get { return this.context; }
		}

		/// <summary>
		/// Returns the menu action that was performed.
		/// </summary>
		public ContextMenuAction Action
		{
			get { return this.action; }
		}
	}
}
