/*
 * Describes the provider's connection string for the Visual Studio data tools: which keys count as
 * basic and when a connection is complete.
 */
namespace Devart.Data.QuickBooks.Vs.DDEX
{
using Microsoft.VisualStudio.Data.AdoDotNet;

	internal class QuickBooksConnectionProperties : AdoDotNetConnectionProperties
	{
		public QuickBooksConnectionProperties() :
			base("Devart.Data.QuickBooks")
		{
		}

		public QuickBooksConnectionProperties(string connectionString) :
			base("Devart.Data.QuickBooks", connectionString)
		{
		}

    public override string[] GetBasicProperties()
    {
      // These two keys are the ones IsComplete checks.
      return new string[] { "Company Id", "Refresh Token" };
    }

    public override bool IsComplete
		{
			get
			{
        // Complete only when both keys hold non-empty strings; a missing key or a non-string value
        // counts as empty.
        return !(string.IsNullOrEmpty(this["Company Id"] as string) || string.IsNullOrEmpty(this["Refresh Token"] as string));
			}
		}
	}
}
