/*
 * Test harness that builds lineCount numbered lines of random length on Start. It opens the
 * sibling FlatDialog with them joined by <br>, so CreditsRenderer scrolls them as separate lines.
 */
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace cardinal.src.dialogs
{
	[UnityEngine.RequireComponent(typeof(CreditsRenderer))]
	class CreditsTest : UnityEngine.MonoBehaviour
	{
		private CreditsRenderer credits;
		[UnityEngine.SerializeField]
		private int lineCount = 10;
		private void Awake()
		{
			this.GetComponentOrThrow(out credits);
		}

		private void Start ()
		{
			string[] lines = new string[lineCount];
			for(int i =0; i<lineCount;i++)
			{
				float chance = UnityEngine.Random.value;
				string line;
				// Gives roughly 40% short, 40% medium and 20% long lines, since Random.value is
				// uniform between 0 and 1.
				if (chance < 0.4f)
				{
					line = "Line[{0}] is short.";
				}
				else if (chance < 0.8f)
				{
					line = "Line[{0}] is kind of longish.";
				}
				else
				{
					line = "Line[{0}] is really quite long, especially compared to the other lines in this sequence.";
				}
				lines[i] = string.Format(line, i);
			}

	        credits.GetComponent<FlatDialog>().Open(new DataComposition(new DialogMessageData((LocalizedString)string.Join("<br>", lines), true)));
	    } 
	}
}
