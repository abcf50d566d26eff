namespace cardinal.src.profile
{
	/// <summary>
	/// A level and the experience within it: the bar fills from LevelMinXP to NextLevelMinXP.
	/// </summary>
	public class ExperienceInfo
	{
		public int Level;
		public bool IsMaxLevel;
		public uint CurrentXP;
		public uint LevelMinXP;
		public uint NextLevelMinXP;

		/// <summary>
		/// Progress within the level; e.g. minimum 100, next 200, experience 150 gives 0.5. Equal or
		/// decreasing thresholds give 0.
		/// </summary>
		public float GetFillBarPercent()
		{
			if (NextLevelMinXP > LevelMinXP)
			{
				return ((float)CurrentXP - LevelMinXP) / ((float)NextLevelMinXP - LevelMinXP);
			}
			return 0f;
		}
	}
}
