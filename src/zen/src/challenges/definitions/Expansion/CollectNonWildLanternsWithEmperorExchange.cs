/*
 * Scores lantern events whose Source is exactly "EmperorExchange": such an event scores 2 when the
 * LanternsRecieved dictionary, read through the ReceiveLanternsEvent type, has no Colors.Rainbow
 * key. Every other event scores 0.
 */
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.definitions.Expansion
{
    public class CollectNonWildLanternsWithEmperorExchange : ChallengeDefinition
    {
        public CollectNonWildLanternsWithEmperorExchange(int id, int number, params string[] tags) : base(id, number)
        {
            TaggedAs(tags);
        }
        
        protected override int scoreEvent (OfflineChallenges.Event evt)
        {
            var evtLantern = evt as ReceiveLanternsEvent;
			
			// The Source test is an exact, case-sensitive string comparison. ContainsKey checks
			// only that the key is present, so any Rainbow entry, whatever its value, makes the
			// event score 0.
			if(evtLantern != null && evtLantern.Source == "EmperorExchange" && !ReceiveLanternsEvent.LanternsRecieved.ContainsKey(Colors.Rainbow))
				return 2;
            
            return 0;
        }
        
        public override string Name
        {
            get { return "Collect non-wild lanterns using the Emperor Exchange."; }
        }

        public override string Icon
        {
            get { return "ChallengeIcons/challengeIcon_LanternsAll"; }
        }
    }
}
