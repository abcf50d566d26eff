/*
 * A JSON-mapped guild and its progress; the constructor casts the int progress to uint.
 */
namespace cardinal.src.profile
{
	using hydra.enums;
	using JsonFx.Json;

	public class GuildInfo
	{
		[JsonName("guild")]
		public Guilds Guild;
		[JsonName("progress")]
		public uint Progress;

		public GuildInfo(Guilds guild, int progress)
		{
			this.Guild = guild;
			this.Progress = (uint)progress;
		}
	}
}
