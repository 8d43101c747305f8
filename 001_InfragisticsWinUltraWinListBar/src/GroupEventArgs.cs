#region Using directives

using System;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// Provides data for the group related events of the <see cref="UltraListBar"/> control.
	/// </summary>
	public class GroupEventArgs : EventArgs
	{
		private Group group;

		/// <summary>
		/// Initializes a new <see cref="GroupEventArgs"/> instance.
		/// </summary>
		/// <param name="group">The group the event is about.</param>
		public GroupEventArgs( Group group )
		{
			this.group = group;
		}

		/// <summary>
		/// Returns the group the event is about.
		/// </summary>
		public Group Group
		{
			get { return this.group; }
		}
	}
}
