/*
 * Stores localization strings and release checksums for the current locale in the strings and
 * checksums tables. Each public operation passes its SQL work to run, which opens a connection and
 * a transaction, commits, and then calls Clear on the LocalizationDB found through Finder. The
 * transaction field is shared state: run assigns it, and execute and GetChecksums attach it to
 * every command they create, so these helpers only work from inside run's work delegate. A
 * SqliteException becomes an ErrorInfo, while other exceptions propagate to the caller.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;
using solnerex.core.localization;
using solnerex.core.localization.service;
using UnityEngine;

namespace solnerex.core.sqlite.localization.provider
{
	/// <summary>
	/// Keeps the localization releases of the current locale, and the checksum of each, in the
	/// localization database.
	/// </summary>
	public class SqliteLocaleRepository : MonoBehaviour, ILocaleRepository
	{
		/// <summary>
		/// Set by run for the length of one operation; after run returns it still refers to the
		/// disposed transaction.
		/// </summary>
		private SqliteTransaction transaction;

		public void Write(IDictionary<string, LocalizationRelease> map)
		{
			ErrorInfo error;
			// The error result is discarded, so a failed write goes unreported to this caller.
			Write(map, out error);
		}

		public void Write(IDictionary<string, LocalizationRelease> map, out ErrorInfo error)
		{
			error = run(connection =>
			{
				// Read once per operation, so every row of the map is stored under the same
				// locale.
				string locale = TextLocalization.CurrentLocale.ToString();
				foreach (var release in map)
				{
					// A release with no list still gets its checksum row written below.
					if (release.Value.LocalizationList != null)
					{
						foreach (var localization in release.Value.LocalizationList)
						{
							// INSERT OR REPLACE overwrites a row that conflicts on a unique
							// constraint instead of failing.
							execute(connection, "INSERT OR REPLACE INTO strings (locale, key, value) VALUES ($locale, $name, $value)",
								locale, localization.Key, localization.Value);
						}
					}
					// Written in the same transaction as the release's strings, so if the
					// transaction is not committed, neither is stored.
					execute(connection, "INSERT OR REPLACE INTO checksums (locale, name, md5) VALUES ($locale, $name, $value)",
						locale, release.Key, release.Value.Md5);
				}
			});
		}

		public Dictionary<string, string> GetChecksums()
		{
			ErrorInfo error;
			return GetChecksums(out error);
		}

		/// <summary>
		/// The checksum of each release stored for the current locale, by release name; null on
		/// failure.
		/// </summary>
		public Dictionary<string, string> GetChecksums(out ErrorInfo error)
		{
			Dictionary<string, string> checksums = null;
			error = run(connection =>
			{
				checksums = new Dictionary<string, string>();
				using (var command = connection.CreateCommand())
				{
					command.Transaction = transaction;
					command.CommandText = "SELECT name, md5 FROM checksums WHERE locale = $locale";
					command.Parameters.AddWithValue("$locale", TextLocalization.CurrentLocale.ToString());
					using (var reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// A NULL md5 is kept as a null value under its release name.
							checksums[reader.GetString(0)] = reader.IsDBNull(1) ? null : reader.GetString(1);
						}
					}
				}
			});
			// On failure, any partly filled dictionary is dropped.
			return error.Failed ? null : checksums;
		}

		public void SetChecksums(IDictionary<string, string> checksums, out ErrorInfo error)
		{
			error = run(connection =>
			{
				string locale = TextLocalization.CurrentLocale.ToString();
				foreach (var checksum in checksums)
				{
					execute(connection, "INSERT OR REPLACE INTO checksums (locale, name, md5) VALUES ($locale, $name, $value)",
						locale, checksum.Key, checksum.Value);
				}
			});
		}

		/// <summary>
		/// Deletes the strings and checksums of every locale.
		/// </summary>
		public void Clear()
		{
			// The null locale makes execute add no parameters, and both DELETE statements run from
			// one command text; the error result is ignored.
			run(connection => execute(connection, "DELETE FROM strings; DELETE FROM checksums", null, null, null));
		}

		/// <summary>
		/// Runs the work in one transaction; the localizer then reads the strings anew.
		/// </summary>
		private ErrorInfo run(Action<SqliteConnection> work)
		{
			try
			{
				using (var connection = LocalizationDB.Open())
				using (transaction = connection.BeginTransaction())
				{
					work(connection);
					// Commit happens only after all the work has run; an exception leaves the
					// transaction uncommitted.
					transaction.Commit();
				}
			}
			catch (SqliteException e)
			{
				// The LocalizationDB clear below is skipped on failure.
				return new ErrorInfo { Code = ErrorInfo.ERROR_GENERIC.Code, Exception = e };
			}
			LocalizationDB db;
			// With no LocalizationDB found, the operation still reports success.
			if (Finder.TryFind(out db))
			{
				db.Clear();
			}
			return ErrorInfo.NONE;
		}

		private void execute(SqliteConnection connection, string sql, string locale, string name, string value)
		{
			using (var command = connection.CreateCommand())
			{
				command.Transaction = transaction;
				command.CommandText = sql;
				// A null locale means the SQL uses no parameters.
				if (locale != null)
				{
					command.Parameters.AddWithValue("$locale", locale);
					command.Parameters.AddWithValue("$name", name);
					// A null value is stored as NULL.
					command.Parameters.AddWithValue("$value", (object) value ?? DBNull.Value);
				}
				command.ExecuteNonQuery();
			}
		}
	}
}
