// Stand-in for the Infragistics.Shared assembly: string resources and localized attributes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Infragistics.Shared
{
	#region SR

	/// <summary>
	/// Looks up the strings of the assembly that asks for them. Each assembly keeps its strings in an
	/// embedded resource named after the assembly: "&lt;AssemblyName&gt;.strings.resources". A name that no
	/// assembly holds is returned as it is.
	/// </summary>
	public partial class SR
	{
		#region Private Members

		private static readonly Dictionary<Assembly, ResourceManager> managers = new Dictionary<Assembly, ResourceManager>( );

		#endregion // Private Members

		#region Constructor

		private SR( )
		{
		}

		#endregion // Constructor

		#region GetString

		/// <summary>
		/// Returns the string stored under <paramref name="name"/>, or the name itself when no string is stored.
		/// </summary>
		/// <param name="name">Resource name.</param>
		/// <returns>The string in the current UI culture.</returns>
		[MethodImpl( MethodImplOptions.NoInlining )]
		public static string GetString( string name )
		{
			string value = SR.Lookup( Assembly.GetCallingAssembly( ), name ) as string;

			return null != value ? value : name;
		}

		/// <summary>
		/// Returns the string stored under <paramref name="name"/> with its placeholders filled from <paramref name="args"/>.
		/// </summary>
		/// <param name="name">Resource name of a format string.</param>
		/// <param name="args">Values for the placeholders.</param>
		/// <returns>The formatted string.</returns>
		[MethodImpl( MethodImplOptions.NoInlining )]
		public static string GetString( string name, params object[ ] args )
		{
			string format = SR.Lookup( Assembly.GetCallingAssembly( ), name ) as string;

			if ( null == format )
				format = name;

			if ( null == args || args.Length == 0 )
				return format;

			return string.Format( CultureInfo.CurrentCulture, format, args );
		}

		#endregion // GetString

		#region GetObject

		/// <summary>
		/// Returns the resource object stored under <paramref name="name"/>, or null.
		/// </summary>
		/// <param name="name">Resource name.</param>
		/// <returns>The stored object.</returns>
		[MethodImpl( MethodImplOptions.NoInlining )]
		public static object GetObject( string name )
		{
			return SR.Lookup( Assembly.GetCallingAssembly( ), name );
		}

		#endregion // GetObject

		#region Lookup

		/// <summary>
		/// Asks the caller's assembly first. A call that reaches here through another assembly (an attribute
		/// read by reflection, a wrapper the runtime inlined) then asks every loaded assembly that holds strings.
		/// </summary>
		private static object Lookup( Assembly caller, string name )
		{
			if ( null == name )
				return null;

			object value = SR.Find( caller, name );

			if ( null != value )
				return value;

			foreach ( Assembly assembly in AppDomain.CurrentDomain.GetAssemblies( ) )
			{
				if ( assembly == caller )
					continue;

				value = SR.Find( assembly, name );

				if ( null != value )
					return value;
			}

			return null;
		}

		private static object Find( Assembly assembly, string name )
		{
			ResourceManager manager;

			lock ( SR.managers )
			{
				if ( !SR.managers.TryGetValue( assembly, out manager ) )
				{
					manager = null;

					if ( !assembly.IsDynamic )
					{
						string baseName = assembly.GetName( ).Name + ".strings";

						if ( Array.IndexOf( assembly.GetManifestResourceNames( ), baseName + ".resources" ) >= 0 )
							manager = new ResourceManager( baseName, assembly );
					}

					SR.managers[ assembly ] = manager;
				}
			}

			return null != manager ? manager.GetObject( name, CultureInfo.CurrentUICulture ) : null;
		}

		#endregion // Lookup
	}

	#endregion // SR

	#region ResourceCustomizer

	/// <summary>
	/// The per-assembly object through which an application may replace an assembly's strings.
	/// </summary>
	public partial class ResourceCustomizer
	{
		/// <summary>
		/// Initializes a new <see cref="ResourceCustomizer"/>.
		/// </summary>
		public ResourceCustomizer( )
		{
		}
	}

	#endregion // ResourceCustomizer

	#region LocalizedDescriptionAttribute

	/// <summary>
	/// A description whose text is looked up through <see cref="SR"/>.
	/// </summary>
	[AttributeUsage( AttributeTargets.All )]
	public partial class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool localized = false;

		/// <summary>
		/// Initializes a new <see cref="LocalizedDescriptionAttribute"/>.
		/// </summary>
		/// <param name="description">Resource name of the description, or the description itself.</param>
		public LocalizedDescriptionAttribute( string description ) : base( description )
		{
		}

		/// <summary>
		/// Returns the looked-up description.
		/// </summary>
		public override string Description
		{
			get
			{
				if ( !this.localized )
				{
					this.localized = true;
					this.DescriptionValue = SR.GetString( base.Description );
				}

				return base.Description;
			}
		}
	}

	#endregion // LocalizedDescriptionAttribute

	#region LocalizedCategoryAttribute

	/// <summary>
	/// A category whose name is looked up through <see cref="SR"/>.
	/// </summary>
	[AttributeUsage( AttributeTargets.All )]
	public partial class LocalizedCategoryAttribute : CategoryAttribute
	{
		/// <summary>
		/// Initializes a new <see cref="LocalizedCategoryAttribute"/>.
		/// </summary>
		/// <param name="category">Resource name of the category.</param>
		public LocalizedCategoryAttribute( string category ) : base( category )
		{
		}

		/// <summary>
		/// Returns the looked-up category name.
		/// </summary>
		protected override string GetLocalizedString( string value )
		{
			return SR.GetString( value );
		}
	}

	#endregion // LocalizedCategoryAttribute
}
