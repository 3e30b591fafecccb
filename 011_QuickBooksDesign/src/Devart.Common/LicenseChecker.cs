using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;

namespace Devart.Common
{
	// The licence checks of the design-time tools, on the provider's own licence code (LicenseManager2).
	internal sealed class LicenseChecker
	{
		public static readonly LicenseChecker Instance = new LicenseChecker();

		// The licence installed on the machine (0 valid, 1 not found, 2 not valid, 3 expired).
		public int CheckLibraryEdition(out string licenseKey, out string message)
		{
			return LicenseManager2.GetInstance().LoadRegistryLicense(out licenseKey, out message);
		}

		public int CheckDevartLicenseFileText(string text, string applicationName, bool isFullKey, out string message)
		{
			return LicenseManager2.GetInstance().ValidateLicense(text, applicationName, isFullKey, out message);
		}

		public string GetLicenseMessage(int code, string message)
		{
			if (!string.IsNullOrEmpty(message))
				return message;
			switch (code)
			{
				case 1: return "The license is not found.";
				case 2: return "The license is not valid.";
				case 3: return "The license has expired.";
				default: return "The license check failed (" + code + ").";
			}
		}

		// The executables that licenses.config beside the licenses.licx allows to use the library.
		public string[] GetLicensedApplications(string licxPath)
		{
			return LicenseManager2.GetInstance().ReadFileNames(licxPath);
		}
	}

	// Reads a compiled .licenses resource (lc.exe's format: the key of the executable, and a table of licence keys by type).
	internal sealed class LicenseReader
	{
		public static readonly LicenseReader Instance = new LicenseReader();

		// 0 when the key of typeName was read, 1 when the resource has none, 2 when it is not a .licenses resource of that executable.
		public int ReadLicenseFile(Stream stream, string cryptoKey, string typeName, out string keyText, out string message)
		{
			keyText = null;
			message = null;
			object[] content;
			try
			{
				content = new BinaryFormatter().Deserialize(stream) as object[];
			}
			catch (System.Runtime.Serialization.SerializationException e)
			{
				message = e.Message;
				return 2;
			}
			if (content == null || content.Length < 2 || !(content[0] is string) || !(content[1] is Hashtable))
			{
				message = "The license resource has a wrong format.";
				return 2;
			}
			if (string.Compare((string)content[0], cryptoKey, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
			{
				message = "The license resource is compiled for " + content[0] + ".";
				return 2;
			}
			keyText = ((Hashtable)content[1])[typeName] as string;
			if (keyText == null)
			{
				message = "The license resource has no license for " + typeName + ".";
				return 1;
			}
			return 0;
		}
	}
}
