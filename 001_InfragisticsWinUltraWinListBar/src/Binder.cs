#region Using directives

using System;
using System.Reflection;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListBar.Serialization
{
	/// <summary>
	/// Maps the type names streamed with groups and items back to the types of this assembly, whatever
	/// version of the assembly wrote them.
	/// </summary>
	public class Binder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// Initializes a new <see cref="Binder"/> instance.
		/// </summary>
		public Binder( )
		{
		}

		/// <summary>
		/// Returns the type of this assembly with the streamed name, or null to let the default binding
		/// resolve types of other assemblies.
		/// </summary>
		/// <param name="assemblyName">Name of the assembly that held the type when it was streamed.</param>
		/// <param name="typeName">Full name of the type.</param>
		public override Type BindToType( string assemblyName, string typeName )
		{
			Assembly thisAssembly = typeof( Binder ).Assembly;

			if ( new AssemblyName( assemblyName ).Name == thisAssembly.GetName( ).Name )
				return thisAssembly.GetType( typeName );

			return null;
		}
	}
}
