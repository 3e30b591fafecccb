using System;
using System.Windows.Forms;
using Devart.Data.QuickBooks;
using Devart.Data.QuickBooks.Design;

namespace ConnectDialog
{
	// Opens the connection dialog on the connection string given on the command line and prints the one it gives back.
	internal static class Program
	{
		[STAThread]
		private static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			QuickBooksConnection connection = new QuickBooksConnection(args.Length > 0 ? args[0] : "");
			using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
			{
				DialogResult result = form.ShowDialog();
				Console.WriteLine(result == DialogResult.OK ? connection.ConnectionString : form.ConnectionString);
				return result == DialogResult.OK ? 0 : 1;
			}
		}
	}
}
