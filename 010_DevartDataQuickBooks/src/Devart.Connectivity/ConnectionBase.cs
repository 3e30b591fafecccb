namespace Devart.Connectivity
{
	// The user's connection object, which the internal connection belongs to.
	internal interface ConnectionBase
	{
	}
}
