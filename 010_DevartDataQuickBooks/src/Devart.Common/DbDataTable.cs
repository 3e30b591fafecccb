using System.Data;

namespace Devart.Common
{
	// A DataTable that the provider's readers and design-time editors fill.
	public class DbDataTable : DataTable
	{
	}
}
