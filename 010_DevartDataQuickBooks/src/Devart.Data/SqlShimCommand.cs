using Devart.Common;

namespace Devart.Data
{
	public abstract class SqlShimCommand : DbCommandBase
	{
		// The statement tree the command runs.
		protected abstract object GetStatement();
	}
}
