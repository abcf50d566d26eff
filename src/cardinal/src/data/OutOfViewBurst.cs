/*
 * Watches the deck's cards. When the deck or the paging changes, it scans the cards hidden on one
 * side of the current page. If any carry an unread burst, it marks them read, triggers the button
 * glow and plays the burst sound.
 */
using cardinal.src.audio;
using cardinal.src.cardsScreen.paging;
using hydra.deckeditor.data;
using UnityEngine;
using solnerex.core.data.composition;

namespace cardinal.src.data
{
	/// <summary>
	/// Tiny hack of a class that positions the pending card burst indicator over the increment
	/// or decrement buttons depending on which direction the hidden burst tags are.
	/// </summary>
	public class OutOfViewBurst : Subscriber<DeckCards>
	{
		[SerializeField] private PageableCardArea pages;
		[SerializeField] private string burstSound = string.Empty;
		[SerializeField] private bool isIncrement;
		[SerializeField] private Animator burstEffect;
		[SerializeField] private bool soundFollowsTransform;

		private ulong cached;

		protected override void modelChanged()
		{
			base.modelChanged();
			// Resetting the cache forces a check on the next update.
			cached = 0L;
		}

		protected override void update()
		{
			base.update();
			// Sums the model and paging versions, so a change to either triggers a check.
			var version = model.Version + pages.PagingVersion;
			if(cached != version)
			{
				cached = version;
				checkForBurst();
			}
		}

		private void checkForBurst()
		{
			bool playBurst;
			if(isIncrement && pages.CanIncrement)
			{
				// The increment side covers the items after the page: first index 10 and page size
				// 5 scan from 15 up to the item count. The decrement side scans from 0 up to the
				// first index.
				playBurst = consumeBursts(pages.FirstIndex + pages.PageSize, model.Items.Count);
			}
			else if(!isIncrement && pages.CanDecrement)
			{
				playBurst = consumeBursts(0, pages.FirstIndex);
			}
			else
			{
				playBurst = false;
			}

			if(playBurst)
			{
				burstEffect.SetTrigger("buttonGlow");
				if(soundFollowsTransform)
				{
					AudioUtil.Play(burstSound, transform);
				}
				else
				{
					AudioUtil.Play(burstSound, transform.position);
				}
			}
		}

		private bool consumeBursts(int startIndexInclusive, int endIndexExclusive)
		{
			bool hasBursted = false;
			for(var i = startIndexInclusive; i < endIndexExclusive; i++)
			{
				var data = model.Items[i];
				DeckBurst burst;
				if(data.TryGetOne(out burst) && burst.Unread)
				{
					hasBursted = true;
					burst.MarkAsRead();
				}
			}

			return hasBursted;
		}
	}
}
