/*
 * A Command that opens its stored URL through Application.OpenURL and finishes at once.
 */
using System.Collections;
using UnityEngine;
using solnerex.core.commands;

public class OpenURL : Command {
	private readonly string url;

	public OpenURL(string url) {
		this.url = url;
	}

	protected override IEnumerator execute () {
		Application.OpenURL(this.url);
		yield break;
	}
}
