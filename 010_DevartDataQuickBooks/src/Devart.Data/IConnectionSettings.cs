namespace Devart.Data
{
	// The settings an internal connection is created from (DbConnectionOptions).
	internal interface IConnectionSettings
	{
	}
}
