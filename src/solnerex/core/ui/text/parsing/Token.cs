namespace solnerex.core.ui.text.parsing
{
	/// <summary>
	/// One run of text from the tokenizer: a literal string or the inside of a bracketed expression.
	/// </summary>
	public struct Token
	{
		public TokenType Type;
		public string Value;
	}
}
