using System.Drawing;

namespace Devart.Data.QuickBooks.Design
{
	// The resources of the design-time forms.
	internal static class Strings
	{
		internal static Bitmap WebBrowser
		{
			get { return new Bitmap(typeof(Strings).Assembly.GetManifestResourceStream("Devart.Data.QuickBooks.Design.WebBrowser.bmp")); }
		}
	}
}
