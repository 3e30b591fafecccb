/*
 * Serves as the COM-visible entry point that maps the Visual Studio data tool's base types to this
 * provider's UI control, connection properties and connection support.
 */
namespace Devart.Data.QuickBooks.Vs.DDEX
{
	using System;
	using Microsoft.VisualStudio.Data.AdoDotNet;
	using System.Runtime.InteropServices;
	using Data;

	/// <summary>
	/// This GUID is the class's COM identity and must match the value the provider registration
	/// refers to.
	/// </summary>
	[Guid("25090664-4B1A-4846-95D3-C9AC16135FE9")]
	internal class QuickBooksProviderObjectFactory : AdoDotNetProviderObjectFactory
	{
		public QuickBooksProviderObjectFactory() :
			base()
		{
			// Runs before any object is created, so every connection made through this factory has
			// TLS 1.2 enabled.
			SqlShimUtils.EnableTls12();
		}

		public override object CreateObject(Type objType)
		{
			if (objType == typeof(Microsoft.VisualStudio.Data.DataConnectionUIControl))
				return new QuickBooksConnectionUIControl();
			else if (objType == typeof(Microsoft.VisualStudio.Data.DataConnectionProperties))
				return new QuickBooksConnectionProperties();
			else if (objType == typeof(Microsoft.VisualStudio.Data.DataConnectionSupport))
				return new QuickBooksConnectionSupport();
			else
				return base.CreateObject(objType);
		}
	}
}
