/*
 * Two kinds of token, plain string and expression, used in text parsing.
 */
using solnerex.core.ui.text.parsing.nodes;
using System;
using UnityEngine;

namespace solnerex.core.ui.text.parsing
{
	public enum TokenType
	{
		String, Expression
	}
}
