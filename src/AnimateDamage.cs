using System.Collections;
using solnerex.core.commands;
using hydra.match.effects;

/// <summary>
/// Plays a damage hit's presentation ahead of the damage command itself: the crowd cheer when
/// DamageSequence chose one.
/// </summary>
public class AnimateDamage : Command
{
	public readonly DamageEffect Effect;
	private readonly PlaySFX cheer;

	public AnimateDamage(DamageEffect effect, bool showDamageText, PlaySFX cheer = null, bool deflected = false)
	{
		Effect = effect;
		this.cheer = cheer;
	}

	protected override IEnumerator execute()
	{
		if (cheer != null)
		{
			while (cheer.MoveNext())
			{
				yield return cheer.Current;
			}
		}
	}
}
