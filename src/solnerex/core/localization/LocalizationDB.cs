using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace solnerex.core.localization
{
	/// <summary>
	/// The localizer that reads the strings of the current locale from the localization database,
	/// which the locale repository fills.
	/// </summary>
	public class LocalizationDB : MonoBehaviour, ILocalizer
	{
		private const string FILE_NAME = "localization.db";
		private const string SCHEMA =
			"CREATE TABLE IF NOT EXISTS strings (locale TEXT NOT NULL, key TEXT NOT NULL, value TEXT, PRIMARY KEY (locale, key));" +
			"CREATE TABLE IF NOT EXISTS checksums (locale TEXT NOT NULL, name TEXT NOT NULL, md5 TEXT, PRIMARY KEY (locale, name));";

		private readonly Dictionary<string, string> cache = new Dictionary<string, string>();
		private SqliteConnection connection;

		public bool Initialized { get; private set; }
		public ulong Version { get; private set; }
		public bool Disabled { get; set; }

		public static string DatabasePath
		{
			get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
		}

		/// <summary>
		/// An open connection to the database, its tables made if missing.
		/// </summary>
		public static SqliteConnection Open()
		{
			var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DatabasePath, Pooling = false }.ToString());
			connection.Open();
			execute(connection, SCHEMA);
			return connection;
		}

		/// <summary>
		/// Opens the database, on the next frame when async. A database of another schema version
		/// is emptied; a missing one starts from the config's prebuilt database if it names one.
		/// </summary>
		public void Init(IDatabaseConfig config, bool async)
		{
			Initialized = false;
			if (async)
				StartCoroutine(openNextFrame(config));
			else
				open(config);
		}

		private IEnumerator openNextFrame(IDatabaseConfig config)
		{
			yield return null;
			open(config);
		}

		private void open(IDatabaseConfig config)
		{
			if (connection != null)
				connection.Close();
			if (config.PrebuiltPath != null && !File.Exists(DatabasePath))
				File.Copy(config.PrebuiltPath, DatabasePath);

			connection = Open();
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "PRAGMA user_version";
				if (System.Convert.ToInt32(command.ExecuteScalar()) != config.SchemaVersion)
				{
					execute(connection, "DROP TABLE strings; DROP TABLE checksums; " + SCHEMA + "PRAGMA user_version = " + config.SchemaVersion);
				}
			}
			Clear();
			Initialized = true;
		}

		public bool TryLocalize(string key, out string text)
		{
			if (cache.TryGetValue(key, out text))
				return true;
			if (connection == null)
				return false;

			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT value FROM strings WHERE locale = $locale AND key = $key";
				command.Parameters.AddWithValue("$locale", TextLocalization.CurrentLocale.ToString());
				command.Parameters.AddWithValue("$key", key);
				text = command.ExecuteScalar() as string;
			}
			if (text == null)
				return false;
			cache[key] = text;
			return true;
		}

		/// <summary>
		/// Forgets the strings read so far, so they are read again from the database.
		/// </summary>
		public void Clear()
		{
			cache.Clear();
			Version++;
		}

		/// <summary>
		/// Deletes every stored string and checksum.
		/// </summary>
		public void ClearAndDeleteKeys()
		{
			using (var all = Open())
			{
				execute(all, "DELETE FROM strings; DELETE FROM checksums");
			}
			Clear();
		}

		private void OnDestroy()
		{
			if (connection != null)
				connection.Close();
		}

		private static void execute(SqliteConnection connection, string sql)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = sql;
				command.ExecuteNonQuery();
			}
		}
	}
}
