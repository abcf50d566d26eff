using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clip a card flies along from one place of the playmat to another, with the sounds that go
/// with it.
/// </summary>
[Serializable]
public class MatchCurve
{
	public MatchCurves.EndPoint Start;
	public MatchCurves.EndPoint End;
	public AnimationClip Curve;
	public List<string> Sounds = new List<string>();
}
