/*
 * A description attribute that looks up its text in an embedded string table the first time
 * Description is read. It keeps the text given in code when there is no table or no entry for it.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Devart.Data.QuickBooks
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Event)]
	internal class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private static bool initialized;
		private static ResourceManager resources;
		private bool localized;

		public LocalizedDescriptionAttribute(string description) : base(description)
		{
			// The static table is probed on the first construction and shared by all instances; if
			// the embedded resource is absent, resources stays null and no lookup is ever made.
			if (!initialized)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				if (assembly.GetManifestResourceInfo("Devart.Data.QuickBooks.Strings.resources") != null)
				{
					resources = new ResourceManager("Devart.Data.QuickBooks.Strings", assembly);
				}
				initialized = true;
			}
		}

		public override string Description
		{
			get
			{
				if (!localized)
				{
					// Set before the lookup so each instance tries at most once, even when nothing
					// is found.
					localized = true;
					string text = null;
					if (resources != null)
					{
						// The description text written in code serves as the lookup key.
						text = resources.GetString(base.Description);
					}
					if (text != null)
					{
						DescriptionValue = text;
					}
				}
				return base.Description;
			}
		}
	}
}
