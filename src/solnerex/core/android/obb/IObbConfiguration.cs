namespace solnerex.core.android.obb
{
	/// <summary>
	/// The settings of the expansion-file (OBB) download on Android: where the files are, the
	/// client version they belong to, the scene to start in on and off Android, and whether the
	/// files of this version are already downloaded.
	/// </summary>
	public interface IObbConfiguration
	{
		string ObbAssetUrl { get; }

		string ClientVersion { get; }

		string AndroidStartupScene { get; }

		string NonAndroidStartupScene { get; }

		bool ObbDownloaded { get; set; }
	}
}
