// Part of the stand-in for QuickBooks Online (not the real service): runs the server from the command line.
using System;
using System.Globalization;
using System.Threading;

namespace QuickBooksOnline
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port = 5055;
			string seed = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], NumberStyles.None, CultureInfo.InvariantCulture, out port))
					i++;
				else if (args[i] == "--seed" && i + 1 < args.Length)
					seed = args[++i];
				else
				{
					Console.Error.WriteLine("Usage: QuickBooksOnline [--port N] [--seed FILE]   (the stand-in for QuickBooks Online, on 127.0.0.1)");
					return 2;
				}
			}
			using (QuickBooksOnlineServer server = seed == null ? new QuickBooksOnlineServer() : new QuickBooksOnlineServer(seed))
			{
				server.Start(port);
				Console.WriteLine("QuickBooks Online stand-in (not the real service) listening at " + server.Url);
				Console.WriteLine("  API base:      " + server.Url + "/v3/company/" + server.RealmId);
				Console.WriteLine("  token URL:     " + server.Url + "/oauth2/v1/tokens/bearer");
				Console.WriteLine("  realm id:      " + server.RealmId);
				Console.WriteLine("  client id:     " + server.ClientId);
				Console.WriteLine("  client secret: " + server.ClientSecret);
				Console.WriteLine("  refresh token: " + server.RefreshToken);
				Console.WriteLine("  redirect URI:  " + server.RedirectUri);
				Console.WriteLine("Press Enter or Ctrl+C to stop.");
				var done = new ManualResetEvent(false);
				Console.CancelKeyPress += (sender, e) =>
				{
					e.Cancel = true;
					done.Set();
				};
				var reader = new Thread(() =>
				{
					// With no console (stdin at end of file) the server runs until it is stopped.
					if (Console.In.ReadLine() != null)
						done.Set();
				}) { IsBackground = true };
				reader.Start();
				done.WaitOne();
				Console.WriteLine("Stopping.");
			}
			return 0;
		}
	}
}
