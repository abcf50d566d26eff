/*
 * Presents the favor-to-honor choice. Entering enables and presents the animator found on the
 * AnchorProvider, opens a prompt with hide, show and skip callbacks, and installs choice buttons
 * on the animator's CustomChoiceRenderer. Each handler selects a node index (0 to skip, 1 for one
 * favor, 2 for two favor) and then advances the selection root; the two favor handlers first fire
 * an event carrying the amount. Exit hides the prompt and undoes the presentation.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientTriggers;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;
using UnityEngine;
using zen.src.challenges.events;
using zen.src.match.monobehaviours;
using zen.src.match.monobehaviours.renderers;

namespace zen.src.match.selection.commands
{
	using PromptRenderer = global::zen.src.match.monobehaviours.PromptRenderer;
	public class FavorToHonorSelectionCommand : SelectionCommand<ICustomChoice>
	{
		private Animator animator;

		public FavorToHonorSelectionCommand(
			SelectionCommand previous,
			bool fromCancel
		) : base(previous, fromCancel) { }

		protected override IEnumerator enterFromAdvance()
		{
			AnchorProvider anchorProvider = Finder.FindOrThrow<AnchorProvider>();
			this.animator = Finder.FindOrThrow<AnchorProvider>().FavorToHonorRoot;
			this.animator.enabled = true;
			anchorProvider.favorToHonorShown = true;
			this.animator.SetBool("Presented",true);

			Finder
				.FindOrThrow<PromptRenderer>()
				.Show(
					Node.Prompt.DisplayText,
					PromptRenderer.PromptType.FavorToHonor,
					Hide,
					Show,
					Skip
				);
			animator.GetComponent<CustomChoiceRenderer>().InstallChoice(0,OneFavor);

			// Index 2 can only be selected if a third choice exists, so button 1 is disabled when
			// the node has just two choices.
			if(Node.Choices.Count > 2) {
				animator.GetComponent<CustomChoiceRenderer>().InstallChoice(1,TwoFavor);
			} else {
				animator.GetComponent<CustomChoiceRenderer>().DisableChoice(1);
			}
			yield break;
		}

		private void Hide() {
			animator.SetBool("ShowLake",true);
		}
		private void Show() {
			animator.SetBool("ShowLake",false);
		}
		private void Skip() {
			Node.Select(0);
			Node.Root.Advance();
		}
		private void OneFavor() {
			new FavorToHonorEvent(1).Fire();
			Node.Select(1);
			Node.Root.Advance();
		}
		private void TwoFavor() {
			new FavorToHonorEvent(2).Fire();
			Node.Select(2);
			Node.Root.Advance();
		}

		protected override IEnumerator exitFromAdvance() {
			yield return Finder
				.FindOrThrow<PromptRenderer>()
				.Hide();
			AnchorProvider anchorProvider = Finder.FindOrThrow<AnchorProvider>();
			Animator animator = anchorProvider.FavorToHonorRoot;
			animator.SetBool("Presented",false);
			animator.GetComponent<CustomChoiceRenderer>().Uninstall();
			// The animator keeps running for three seconds after Presented is cleared, and only
			// then is it disabled.
			yield return new WaitForSeconds(3f);
			animator.enabled = false;
		}
	}
}
