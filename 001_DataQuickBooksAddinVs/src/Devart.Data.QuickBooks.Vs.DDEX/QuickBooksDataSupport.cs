using Microsoft.VisualStudio.Data;

namespace Devart.Data.QuickBooks.Vs.DDEX
{
	// Server Explorer's tree of a QuickBooks connection (QuickBooksDataViewSupport.xml).
	internal class QuickBooksDataViewSupport : DataViewSupport
	{
		public QuickBooksDataViewSupport() :
			base("Devart.Data.QuickBooks.Vs.DDEX.QuickBooksDataViewSupport.xml", typeof(QuickBooksDataViewSupport).Assembly)
		{
		}
	}

	// The object types of a QuickBooks connection and how they are listed (QuickBooksDataObjectSupport.xml).
	internal class QuickBooksDataObjectSupport : DataObjectSupport
	{
		public QuickBooksDataObjectSupport() :
			base("Devart.Data.QuickBooks.Vs.DDEX.QuickBooksDataObjectSupport.xml", typeof(QuickBooksDataObjectSupport).Assembly)
		{
		}
	}
}
