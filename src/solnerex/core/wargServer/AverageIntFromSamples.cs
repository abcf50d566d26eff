namespace solnerex.core.wargServer
{
	/// <summary>
	/// The average of the last few samples added (a ring of sampleCount values).
	/// </summary>
	public sealed class AverageIntFromSamples
	{
		public AverageIntFromSamples(int sampleCount)
		{
			samples = new int[sampleCount];
		}

		public void Add(int sample)
		{
			samples[next] = sample;
			next = (next + 1) % samples.Length;
			if (count < samples.Length) count++;
		}

		public int Average
		{
			get
			{
				if (count == 0) return 0;
				long sum = 0;
				for (int i = 0; i < count; i++) sum += samples[i];
				return (int)(sum / count);
			}
		}

		/// <summary>
		/// The average as it would be with one more sample, without adding it.
		/// </summary>
		public int WithInt(int sample)
		{
			long sum = sample;
			int n = 1;
			// The oldest sample is the one the new one would replace once the ring is full.
			for (int i = 0; i < count; i++)
			{
				if (count == samples.Length && i == next) continue;
				sum += samples[i];
				n++;
			}
			return (int)(sum / n);
		}


		private readonly int[] samples;
		private int next;
		private int count;
	}
}
