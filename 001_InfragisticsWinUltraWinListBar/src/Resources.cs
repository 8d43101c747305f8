#region Using directives

using Infragistics.Shared;
using Infragistics.Win.UltraWinListBar;


#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar
{
	#region Resources class

	/// <summary>
	/// Public class of static methods used for looking-up localizable string resources.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed class Resources
	{
		#region Constructor

		/// <summary>
		/// Private constructor stops instances; all members are static.
		/// </summary>
		private Resources()
		{
		}

		#endregion

		#region Customizer

		/// <summary>
		/// Returns the <see cref="ResourceCustomizer" /> instance for this assembly.
		/// </summary>
		public  static ResourceCustomizer Customizer
		{
			// All callers share the one customizer that the locator creates once.
			get { return ResourceCustomizerLocator.Customizer; }
		}

		#endregion

		#region GetString

		/// <summary>
		/// The name looks up a format string and args fill its placeholders.
		/// </summary>
		public static string GetString( string name, params object[ ] args )
		{
			return Infragistics.Shared.SR.GetString( name, args );
		}

		public static string GetString( string name )
		{
			return Infragistics.Shared.SR.GetString( name );
		}

		#endregion

		#region GetObject

		public static object GetObject( string name )
		{
			return Infragistics.Shared.SR.GetObject( name );
		}

		#endregion
	}

	#endregion
}
