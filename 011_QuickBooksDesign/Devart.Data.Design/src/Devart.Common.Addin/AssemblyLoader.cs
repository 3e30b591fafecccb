using System;
using System.IO;
using System.Reflection;

namespace Devart.Common.Addin
{
	// Reads a compiled module in its own application domain, so that the file is not held by Visual Studio's.
	public sealed class AssemblyLoader : MarshalByRefObject
	{
		private Assembly assembly;

		public static AppDomain LoadAssembly(string fileName, out AssemblyLoader loader)
		{
			AppDomain domain = AppDomain.CreateDomain("AssemblyLoader", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(AssemblyLoader).Assembly.Location) });
			try
			{
				loader = (AssemblyLoader)domain.CreateInstanceFromAndUnwrap(typeof(AssemblyLoader).Assembly.Location, typeof(AssemblyLoader).FullName);
				loader.Load(fileName);
				return domain;
			}
			catch
			{
				AppDomain.Unload(domain);
				throw;
			}
		}

		private void Load(string fileName)
		{
			assembly = Assembly.Load(File.ReadAllBytes(fileName));
			AssemblyFileName = Path.GetFileName(fileName);
		}

		public string AssemblyFileName { get; private set; }

		// The bytes of a manifest resource (e.g. "app.exe.licenses"), or null.
		public byte[] GetAssemblyLicenseResource(string resourceName)
		{
			foreach (string name in assembly.GetManifestResourceNames())
				if (string.Equals(name, resourceName, StringComparison.OrdinalIgnoreCase))
					using (Stream stream = assembly.GetManifestResourceStream(name))
					using (MemoryStream copy = new MemoryStream())
					{
						stream.CopyTo(copy);
						return copy.ToArray();
					}
			return null;
		}
	}
}
