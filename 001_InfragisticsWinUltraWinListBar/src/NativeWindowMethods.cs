using System;

using System.Runtime.InteropServices;
using System.Security;


namespace Infragistics.Win.UltraWinListBar
{
    #region NativeWindowMethods Class

    /// <summary>
    /// Native window methods
    /// </summary>
    [ SuppressUnmanagedCodeSecurity ]
    internal class NativeWindowMethods
    {
        #region SetFocusApi

        /// <summary>
        /// Native user32 SetFocus, used as a fallback when Control.Focus throws a security
        /// exception.
        /// </summary>
        [ DllImport( "user32", EntryPoint="SetFocus") ]
        private static extern IntPtr SetFocus(IntPtr hWnd);

        /// <summary>
        /// This wrapper method invokes the Windows API
        /// SetFocus method
        /// </summary>
        /// <param name="hWnd">Window handle</param>
        /// <returns></returns>
        internal static IntPtr SetFocusApi(IntPtr hWnd)
        {
            // Returns whatever the native SetFocus call returns for hWnd, with no check here.
            return NativeWindowMethods.SetFocus(hWnd);
        }

        #endregion // SetFocusApi
    }

    #endregion // NativeWindowMethods Class
}
