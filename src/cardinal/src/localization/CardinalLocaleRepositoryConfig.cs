using solnerex.core.localization;
using solnerex.core.sqlite.localization.provider;
using UnityEngine;

namespace cardinal.src.localization
{
	/// <summary>
	/// This file is used to set the version of the SQlite database used for localization
	/// Whenever the SQlite DB is updated, the schema version is to be updated here
	/// </summary>
	[RequireComponent(typeof(SqliteLocaleRepository))]
	public class CardinalLocaleRepositoryConfig : MonoBehaviour, IDatabaseConfig
	{
		/// <summary>
		/// Schema version of the localization database; it has to change together with the
		/// database.
		/// </summary>
		int IDatabaseConfig.SchemaVersion { get { return 1; } }
		/// <summary>
		/// Returns null, so no prebuilt database path is given.
		/// </summary>
		string IDatabaseConfig.PrebuiltPath { get { return null; } }
	}
}
