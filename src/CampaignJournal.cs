/*
 * Drives the journal's Animator among three states through the bool parameters Away and Open, with
 * Instant choosing a jump or an animated transition. Busy compares layer 0's current state with a
 * name built from the layer name and the enum member, so the Animator's states must carry the enum
 * member names. Update reads the PlayOpenSound and PlayCloseSound float curves each frame and
 * plays a sound when a curve turns from zero to nonzero.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class CampaignJournal : MonoBehaviour
{
	public enum States
	{
		AWAY,
		Open,
		Closed,
	}

	[SerializeField]
	private GameObject conplexRender;
	[SerializeField]
	private GameObject simpleRender;

	[SerializeField]
	private string openSound;
	[SerializeField]
	private string closeSound;

	private Animator animator;
	private States state;

	private bool _playOpen;
	private bool playOpen
	{
		get
		{
			return _playOpen;
		}
		set
		{
			if (_playOpen != value)
			{
				_playOpen = value;
				// The sound plays only when the value changes to true, so a curve held above zero
				// plays it once.
				if (value)
				{
					AudioController.Play(openSound);
				}
			}
		}
	}

	private bool _playClose;
	private bool playClose
	{
		get
		{
			return _playClose;
		}
		set
		{
			if (_playClose != value)
			{
				_playClose = value;
				if (value)
				{
					AudioController.Play(closeSound);
				}
			}
		}
	}

	/// <summary>
	/// Maps each state to "layer.state". For example, a layer named Base gives "Base.Open".
	/// </summary>
	private Dictionary<States, string> names = new Dictionary<States, string>();

	private void Awake()
	{
		assertAnimator();
		string layer = animator.GetLayerName(0);
		var states = EnumUtil.Values<States>();
		for (int i = 0; i < states.Length; ++i)
		{
			States state = states[i];
			names.Add(state, string.Format("{0}.{1}", layer, state));
		}
	}

	private void assertAnimator()
	{
		// Fetching lazily lets JumpTo run before Awake. AnimateTo does not fetch, so Awake or
		// JumpTo has to run before it.
		if (animator == null)
		{
			animator = GetComponent<Animator>();
		}
	}

	public void JumpTo(States state)
	{
		assertAnimator();
		this.state = state;
		animator.SetBool("Instant", true);
		switch (state)
		{
			case States.AWAY:
				animator.SetBool("Away", true);
				animator.SetBool("Open", false);
				break;

			case States.Open:
				animator.SetBool("Away", false);
				animator.SetBool("Open", true);
				break;

			case States.Closed:
				animator.SetBool("Away", false);
				animator.SetBool("Open", false);
				break;

			default:
				throw new InvalidOperationException();
		}
	}

	public void AnimateTo(States state)
	{
		this.state = state;
		animator.SetBool("Instant", false);
		switch (state)
		{
			case States.AWAY:
				animator.SetBool("Away", true);
				animator.SetBool("Open", false);
				break;

			case States.Open:
				animator.SetBool("Away", false);
				animator.SetBool("Open", true);
				break;

			case States.Closed:
				animator.SetBool("Away", false);
				animator.SetBool("Open", false);
				break;

			default:
				throw new InvalidOperationException();
		}
	}

	/// <summary>
	/// True until layer 0's current state is the one matching the last requested state.
	/// </summary>
	public bool Busy
	{
		get
		{
			var sInfo = animator.GetCurrentAnimatorStateInfo(0);
			return !sInfo.IsName(names[state]);
		}
	}

	public States State
	{
		get
		{
			return state;
		}
	}

	public void Simplify()
	{
		conplexRender.SetActive(false);
		simpleRender.SetActive(true);
	}

	private void Update()
	{
		// Convert.ToBoolean gives true for any nonzero float.
		playOpen = Convert.ToBoolean(animator.GetFloat("PlayOpenSound"));
		playClose = Convert.ToBoolean(animator.GetFloat("PlayCloseSound"));
	}
}
