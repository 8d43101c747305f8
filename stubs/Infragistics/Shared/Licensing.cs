// Stand-in for the Infragistics.Shared assembly: licensing. No licence is ever granted.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	#region UltraLicense

	/// <summary>
	/// A licence granted to a component. The stand-in provider grants none, so no instance exists.
	/// </summary>
	public abstract partial class UltraLicense : License
	{
	}

	#endregion // UltraLicense

	#region IUltraLicensedComponent

	/// <summary>
	/// A component that holds the licence it was granted.
	/// </summary>
	public partial interface IUltraLicensedComponent
	{
		/// <summary>
		/// The licence granted to the component.
		/// </summary>
		UltraLicense License { get; }
	}

	#endregion // IUltraLicensedComponent

	#region UltraLicenseAttribute

	/// <summary>
	/// Names the product a licensed component belongs to.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, Inherited = true )]
	public partial class UltraLicenseAttribute : Attribute
	{
		private string productName;

		/// <summary>
		/// Initializes a new <see cref="UltraLicenseAttribute"/>.
		/// </summary>
		/// <param name="productName">Name of the product.</param>
		public UltraLicenseAttribute( string productName )
		{
			this.productName = productName;
		}

		/// <summary>
		/// Name of the product.
		/// </summary>
		public string ProductName
		{
			get { return this.productName; }
		}
	}

	#endregion // UltraLicenseAttribute

	#region UltraLicenseProvider

	/// <summary>
	/// The licence provider of the licensed components. No key is available to it, so it refuses every request.
	/// </summary>
	public partial class UltraLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Refuses the licence: throws a <see cref="LicenseException"/> when the caller asks for exceptions,
		/// and returns null otherwise.
		/// </summary>
		public override License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
		{
			if ( !allowExceptions )
				return null;

			UltraLicenseAttribute attribute = Attribute.GetCustomAttribute( type, typeof( UltraLicenseAttribute ) ) as UltraLicenseAttribute;
			string product = null != attribute ? attribute.ProductName : type.Name;

			throw new LicenseException( type, instance,
				string.Format( "No valid licence for {0} ({1}) was found; the component cannot be created.", product, type.FullName ) );
		}
	}

	#endregion // UltraLicenseProvider
}
