using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;


#if DEBUG
using Infragistics.Shared;
#endif


namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// A class containing useful static methods and properties.
	/// </summary>
	internal class ListBarUtilities
	{
        #region FocusControl
        internal static bool FocusControl( Control control )
        {
            try
            {
                return control.Focus();
            }
            catch ( SecurityException )
            {
                // Added attempting to focus using win32 API. Add try/catch because we might
                // get a security exception.
                //
                try
                {
                    if ( control.CanFocus )
                        NativeWindowMethods.SetFocusApi( control.Handle );
                }
                catch ( SecurityException )
                {
                }
            }

            // Added attempting to focus using win32 API.
            //
            return control.Focused;
        }
        #endregion FocusControl
	}
}
