namespace solnerex.core.localization
{
	/// <summary>
	/// How a localization database is opened: the schema version it must have, and the path of a
	/// prebuilt database to start from (null for none).
	/// </summary>
	public interface IDatabaseConfig
	{
		int SchemaVersion { get; }
		string PrebuiltPath { get; }
	}
}
