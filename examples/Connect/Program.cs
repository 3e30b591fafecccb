using System;
using System.Data;
using Devart.Data.QuickBooks;

// Opens a connection from the connection string given on the command line and prints the tables.
class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: Connect \"Company Id=...;Refresh Token=...;Client Id=...;Client Secret=...;Server=http://127.0.0.1:5055\"");
			return 2;
		}
		try
		{
			using (QuickBooksConnection connection = new QuickBooksConnection(args[0]))
			{
				connection.Open();
				foreach (DataRow table in connection.GetSchema("Tables").Rows)
					Console.WriteLine(table["Name"]);
			}
			return 0;
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("{0}: {1}", e.GetType().Name, e.Message);
			return 1;
		}
	}
}
