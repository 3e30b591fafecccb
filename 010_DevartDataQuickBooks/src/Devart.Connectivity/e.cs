namespace Devart.Connectivity
{
	// Marker interfaces of an internal connection that runs SQL (af) and serves a schema model (e); they declare nothing of their own.
	internal interface e
	{
	}

	internal interface af
	{
	}
}
