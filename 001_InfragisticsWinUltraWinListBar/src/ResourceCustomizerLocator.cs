/*
 * Holds a single static ResourceCustomizer that Resources.Customizer returns to every caller.
 */
#region Using directives
using Infragistics.Shared;
#endregion

internal class ResourceCustomizerLocator
{
	public ResourceCustomizerLocator( ) { } // ResourceCustomizerLocator

	internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer( );
} // ResourceCustomizerLocator
