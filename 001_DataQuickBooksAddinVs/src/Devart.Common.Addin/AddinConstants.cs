namespace Devart.Common.Addin
{
	// What a product tells the add-in host about itself.
	internal class AddinConstants
	{
		public string BuyUrl;
		public string AssemblyDisplayName;
		public string ConnectKey;
		public string DataSourceName;
		public string MenuName;
		public string ShortProviderName;
		public string PathRegKeyName;
		public string HelpKeywordText;
		public string[] ProviderFactoryClasses;
	}
}
