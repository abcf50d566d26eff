/*
 * Builds typed PrefSetting objects for bool, float, int and string. Each one pairs a key and a
 * default with the matching PrefStorage read, write and delete functions and an equality comparer.
 * The system variants make a plain PrefSetting that can take a namespace setting. The account
 * variants make an AccountPrefSetting and pass it the current AccountPrefFormatter instead. The
 * definition classes call these factories from their createSetting overrides.
 */
using System.Collections.Generic;

namespace solnerex.core.settings.playerPrefs
{
	/// <summary>
	/// Special methods to create <see cref="PrefSetting{T}"/>s for <see cref="int"/>, <see cref="float"/> and <see cref="string"/> values.
	/// </summary>
	public static class SimpleSettings
	{

		private static IAccountPrefFormatter accountPrefFormatter;

		/// <summary>
		/// Account settings will access the current account name. 
		/// This will almost certainly be a static at play time, but that doesnt have to be the case.
		/// </summary>
		public static IAccountPrefFormatter AccountPrefFormatter
		{
			// Finder is asked for an IAccountPrefFormatter only while none is cached. A failed
			// lookup leaves null, so the next get tries again. A value assigned through the setter
			// is kept without any lookup.
			get
			{
				if( accountPrefFormatter == null )
					Finder.TryFind<IAccountPrefFormatter>( out accountPrefFormatter );
				return accountPrefFormatter;
			}
			set
			{
				accountPrefFormatter = value;
			}
		}

		#region bool

		public static PrefSetting<bool> CreateSystemBool( string key, bool defaultValue, ISetting<string> namespaceSetting = null )
		{
			return new PrefSetting<bool>(
				key,
				defaultValue,
				PrefStorage.TryGetBool,
				PrefStorage.SetBool,
				PrefStorage.DeleteKey,
				EqualityComparer<bool>.Default,
				namespaceSetting: namespaceSetting
			);
		}

		public static PrefSetting<bool> CreateAccountBool( string key, bool defaultValue )
		{
			// The formatter is read once, at this point. Replacing AccountPrefFormatter later does
			// not change settings that already exist, and the account variants take no namespace
			// setting.
			return new AccountPrefSetting<bool>(
				key,
				defaultValue,
				PrefStorage.TryGetBool,
				PrefStorage.SetBool,
				PrefStorage.DeleteKey,
				AccountPrefFormatter,
				EqualityComparer<bool>.Default
			);
		}
		#endregion

		#region float

		/// <summary>
		/// EqualityComparer&lt;float&gt;.Default compares floats exactly, with no tolerance.
		/// </summary>
		public static PrefSetting<float> CreateSystemFloat( string key, float defaultValue, ISetting<string> namespaceSetting = null )
		{
			return new PrefSetting<float>(
				key,
				defaultValue,
				PrefStorage.TryGetFloat,
				PrefStorage.SetFloat,
				PrefStorage.DeleteKey,
				EqualityComparer<float>.Default,
				namespaceSetting: namespaceSetting
			);
		}

		public static PrefSetting<float> CreateAccountFloat( string key, float defaultValue )
		{
			return new AccountPrefSetting<float>(
				key,
				defaultValue,
				PrefStorage.TryGetFloat,
				PrefStorage.SetFloat,
				PrefStorage.DeleteKey,
				AccountPrefFormatter,
				EqualityComparer<float>.Default
			);
		}

		#endregion

		#region int

		public static PrefSetting<int> CreateSystemInt( string key, int defaultValue, ISetting<string> namespaceSetting = null )
		{
			return new PrefSetting<int>(
				key,
				defaultValue,
				PrefStorage.TryGetInt,
				PrefStorage.SetInt,
				PrefStorage.DeleteKey,
				EqualityComparer<int>.Default,
				namespaceSetting: namespaceSetting
			);
		}

		public static PrefSetting<int> CreateAccountInt( string key, int defaultValue )
		{
			return new AccountPrefSetting<int>(
				key,
				defaultValue,
				PrefStorage.TryGetInt,
				PrefStorage.SetInt,
				PrefStorage.DeleteKey,
				AccountPrefFormatter,
				EqualityComparer<int>.Default
			);
		}

		#endregion

		#region string

		/// <summary>
		/// EqualityComparer&lt;string&gt;.Default uses ordinal, case-sensitive equality, the same
		/// rule EncryptedSetting gets from StringComparer.Ordinal.
		/// </summary>
		public static PrefSetting<string> CreateSystemString( string key, string defaultValue, ISetting<string> namespaceSetting = null )
		{
			return new PrefSetting<string>(
				key,
				defaultValue,
				PrefStorage.TryGetString,
				PrefStorage.SetString,
				PrefStorage.DeleteKey,
				EqualityComparer<string>.Default,
				namespaceSetting: namespaceSetting
			);
		}

		public static PrefSetting<string> CreateAccountString( string key, string defaultValue )
		{
			return new AccountPrefSetting<string>(
				key,
				defaultValue,
				PrefStorage.TryGetString,
				PrefStorage.SetString,
				PrefStorage.DeleteKey,
				AccountPrefFormatter,
				EqualityComparer<string>.Default
			);
		}

		#endregion
	}
}
