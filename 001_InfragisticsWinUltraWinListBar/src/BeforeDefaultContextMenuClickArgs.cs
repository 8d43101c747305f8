#region Using directives

using System;
using System.ComponentModel;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Provides data for the <see cref="UltraListBar.BeforeDefaultContextMenuClicked"/> event. Setting
	/// <see cref="CancelEventArgs.Cancel"/> to true stops the action.
	/// </summary>
	public class BeforeDefaultContextMenuClickArgs : CancelEventArgs
	{
		private object context;
		private ContextMenuAction action;

		/// <summary>
		/// Initializes a new <see cref="BeforeDefaultContextMenuClickArgs"/> instance.
		/// </summary>
		/// <param name="context">The <see cref="Group"/> or <see cref="Item"/> the action is about, or null.</param>
		/// <param name="action">The menu action about to be performed.</param>
		public BeforeDefaultContextMenuClickArgs( object context, ContextMenuAction action )
		{
			this.context = context;
			this.action = action;
		}

		/// <summary>
		/// Returns the <see cref="Group"/> or <see cref="Item"/> the action is about, or null.
		/// </summary>
		public object Context
		{
			get { return this.context; }
		}

		/// <summary>
		/// Returns the menu action about to be performed.
		/// </summary>
		public ContextMenuAction Action
		{
			get { return this.action; }
		}
	}
}
