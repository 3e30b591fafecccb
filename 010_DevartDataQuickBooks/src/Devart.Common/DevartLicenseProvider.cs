using System;
using System.ComponentModel;
using System.Reflection;

namespace Devart.Common
{
	// Finds the licence where LicenseManager2 keeps it: the design-time key in the registry, or the
	// runtime key compiled into the application from licenses.licx. Without a valid one there is no licence.
	internal class DevartLicenseProvider : LicenseProvider
	{
		private static readonly DevartLicenseProvider instance = new DevartLicenseProvider();

		public static DevartLicenseProvider GetInstance()
		{
			return instance;
		}

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			LicenseManager2 manager = LicenseManager2.GetInstance();
			string key = null;
			string error;
			int status;
			if (context != null && context.UsageMode == LicenseUsageMode.Designtime)
				status = manager.LoadRegistryLicense(out key, out error);
			else
			{
				if (context != null)
					key = context.GetSavedLicenseKey(type, null);
				string assemblyName;
				status = manager.ValidateForAssembly(key, Assembly.GetEntryAssembly(), true, out assemblyName, out error);
			}
			if (status == 0)
				return new RuntimeLicense(key, type.FullName, false, 0, null);
			if (allowExceptions)
				throw new LicenseException(type, instance);
			return null;
		}
	}
}
