using System.ComponentModel;

namespace Devart.Data
{
	// The component that the Visual Studio package puts on the Toolbox (DataLinkToolboxItem) beside the provider's own.
	public class DataLink : Component
	{
	}
}
