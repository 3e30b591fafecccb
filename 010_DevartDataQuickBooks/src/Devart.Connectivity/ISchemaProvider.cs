namespace Devart.Connectivity
{
	// Marker interfaces of an internal connection that runs SQL (ISqlExecutor) and serves a schema model (ISchemaProvider); they declare nothing of their own.
	internal interface ISchemaProvider
	{
	}

	/// <summary>
	/// Empty as well; a class implements it only as a marker.
	/// </summary>
	internal interface ISqlExecutor
	{
	}
}
