using System;
using System.Data;

namespace Devart.Data
{
	// The internal connection that a SqlShimConnection opens and closes.
	internal interface IInnerConnection : IDisposable
	{
		void Open();

		void Close();

		Devart.Connectivity.DataConnection GetContext();

		DataTable GetSchema(string collectionName, string[] restrictionValues);
	}
}
