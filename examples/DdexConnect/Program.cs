using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

// Does Visual Studio's part of the DDEX flow: gets the provider object factory registered for the data provider
// (FactoryService {25090664-...}), asks it for the connection properties, the UI control and the connection support,
// fills a connection through them and opens it.
class Program
{
	static readonly Guid FactoryService = new Guid("25090664-4B1A-4846-95D3-C9AC16135FE9");

	[STAThread]
	static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: DdexConnect \"Company Id=...;Refresh Token=...;Client Id=...;Client Secret=...;Server=http://127.0.0.1:5055\"");
			return 2;
		}
		Type factoryType = Assembly.Load("Devart.Data.QuickBooks.Vs").GetTypes().Single(t => t.GUID == FactoryService);
		AdoDotNetProviderObjectFactory factory = (AdoDotNetProviderObjectFactory)Activator.CreateInstance(factoryType, true);

		DataConnectionProperties properties = (DataConnectionProperties)factory.CreateObject(typeof(DataConnectionProperties));
		properties.Parse(args[0]);
		using (DataConnectionUIControl control = (DataConnectionUIControl)factory.CreateObject(typeof(DataConnectionUIControl)))
		{
			control.Initialize(properties);
			control.LoadProperties();
		}
		Console.WriteLine("Basic properties: {0}; complete: {1}", string.Join(", ", properties.GetBasicProperties()), properties.IsComplete);

		DataConnectionSupport support = (DataConnectionSupport)factory.CreateObject(typeof(DataConnectionSupport));
		support.Initialize(null);
		DataConnection connection = new DataConnection(support);
		support.ConnectionString = properties.ToFullString();
		try
		{
			support.Open(false);
			using (IDataReader tables = connection.EnumerateObjects("Table", null))
				while (tables.Read())
					Console.WriteLine(tables["Name"]);
			support.Close();
			return 0;
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("{0}: {1}", e.GetType().Name, e.Message);
			return 1;
		}
	}
}
