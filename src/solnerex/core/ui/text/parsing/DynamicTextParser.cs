/*
 * ParseText walks the tokenizer's runs. It copies literal runs and sends each bracketed run
 * through ParseExpression, whose result text takes its place. ParseExpression builds one Parser
 * over the expression's tokens, parses from the loosest level down, and rejects any tokens left
 * over. The Parser is recursive descent: parseLevel walks BinaryLevels from loosest to tightest,
 * then parsePower and parseUnary take over, and parseUnary hands each operand to the caller's
 * resolver. Every computed result is a new LiteralValue holding text, so values pass between
 * operators as strings. ParseTokenToEntityValue can serve as that resolver once its extra
 * arguments are bound.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using solnerex.core.attributes;
using solnerex.core.ui.text.parsing.nodes;
using UnityEngine;

namespace solnerex.core.ui.text.parsing
{
    /// <summary>
    /// Fills the bracketed expressions of a text ("Deal [12 + 1] damage") with their values. Each
    /// operand of an expression is handed to a resolver that turns it into a value; operators are
    /// || | && & == = != &lt; &gt; &lt;= &gt;= + - * / % ^ ! and parentheses, loosest first.
    /// </summary>
    public static class DynamicTextParser
    {
        public static string ParseText(string text, Func<string, IValueNode> resolveToken)
        {
            // A null text returns null rather than throwing.
            if (text == null)
            {
                return null;
            }
            var result = new System.Text.StringBuilder();
            foreach (Token token in Tokenizer.TokenizeText(text))
            {
                if (token.Type == TokenType.String)
                {
                    result.Append(token.Value);
                    continue;
                }
                try
                {
                    // A value whose text is null appends nothing, since StringBuilder.Append
                    // ignores a null string. Only FormatException is caught, so any other
                    // exception from the resolver escapes ParseText.
                    result.Append(ParseExpression(token.Value, resolveToken).GetAsString());
                }
                catch (FormatException e)
                {
                    // A malformed expression is shown as written.
                    Debug.LogWarning("Bad text expression [" + token.Value + "]: " + e.Message);
                    result.Append('[').Append(token.Value).Append(']');
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// The value of one expression. A lone operand keeps its resolved value as it is; a
        /// computed number or boolean comes back as its invariant text.
        /// </summary>
        public static IValueNode ParseExpression(string expression, Func<string, IValueNode> resolveToken)
        {
            // The token list is materialized so the parser can index it and compare Position with
            // its count.
            var parser = new Parser(Tokenizer.TokenizeExpression(expression).ToList(), resolveToken);
            IValueNode value = parser.ParseOr();
            // Leftover tokens mean the input was not one expression. "1 2" parses 1, stops at
            // Position 1 of 2, and reports '2'. An empty expression fails earlier, in next, as
            // ending early.
            if (parser.Position < parser.Tokens.Count)
            {
                throw new FormatException("unexpected '" + parser.Tokens[parser.Position] + "'");
            }
            return value;
        }

        /// <summary>
        /// Numeric tokens naming a defined attribute take the first non-null value across the
        /// lookups in order (each attribute read is added to trackedAttributes, so its changes can
        /// be watched), or null if none has one; "IsEntity" is true; other tokens are localized
        /// text.
        /// </summary>
        public static IValueNode ParseTokenToEntityValue(string token, ICollection<IAttribute> trackedAttributes, IAttributeDefinitions attributeDefinitions, params IHasAttributes[] attributeLookups)
        {
            string value;
            int iToken;
            // attributeDefinitions is consulted only after the token parses as an int, so its
            // indexer sees only numbers.
            if (int.TryParse(token, out iToken) && attributeDefinitions[iToken] != null)
            {
                value = null;
                // The search stops at the first attribute with a value, so lookups after it are
                // neither read nor tracked; with no lookups the value stays null.
                foreach (var hasAttributes in attributeLookups)
                {
                    var attribute = hasAttributes.GetAttribute(iToken);
                    trackedAttributes.Add(attribute);
                    if (attribute.Value != null)
                    {
                        value = attribute.Value.ToString();
                        break;
                    }
                }
            }
            else if (token == "IsEntity")
            {
                value = "true";
            }
            else
            {
                value = L.LocalizeIfNeeded(token);
            }
            return new LiteralValue(value);
        }

        private class Parser
        {
            /// <summary>
            /// Rows run from loosest to tightest binding, and parseLevel(i) takes its operands from
            /// row i + 1, so "1 + 2 * 3" gives 1 + 6 = 7. ^, the unary operators and parentheses
            /// bind tighter than the last row.
            /// </summary>
            private static readonly string[][] BinaryLevels =
            {
                new[] { "||", "|" },
                new[] { "&&", "&" },
                new[] { "==", "=", "!=", "<", ">", "<=", ">=" },
                new[] { "+", "-" },
                new[] { "*", "/", "%" },
            };

            /// <summary>
            /// Public so ParseExpression can check after parsing whether tokens remain.
            /// </summary>
            public readonly List<string> Tokens;
            public int Position;
            private readonly Func<string, IValueNode> resolveToken;

            public Parser(List<string> tokens, Func<string, IValueNode> resolveToken)
            {
                Tokens = tokens;
                this.resolveToken = resolveToken;
            }

            /// <summary>
            /// Returns null past the end, so lookahead never throws; Contains and == checks against
            /// it then simply fail.
            /// </summary>
            private string peek()
            {
                return Position < Tokens.Count ? Tokens[Position] : null;
            }

            /// <summary>
            /// Consumes a token; running out here is what reports an incomplete expression such as
            /// "1 +".
            /// </summary>
            private string next()
            {
                if (Position >= Tokens.Count)
                {
                    throw new FormatException("expression ends early");
                }
                return Tokens[Position++];
            }

            public IValueNode ParseOr()
            {
                return parseLevel(0);
            }

            private IValueNode parseLevel(int level)
            {
                if (level == BinaryLevels.Length)
                {
                    return parsePower();
                }
                // The loop makes the operators of one row left-associative: "8 - 3 - 2" is (8 - 3)
                // - 2 = 3.
                IValueNode left = parseLevel(level + 1);
                while (BinaryLevels[level].Contains(peek()))
                {
                    string op = next();
                    left = apply(op, left, parseLevel(level + 1));
                }
                return left;
            }

            private IValueNode parsePower()
            {
                IValueNode left = parseUnary();
                // ^ takes its right side from parsePower, so it groups to the right: "2 ^ 3 ^ 2"
                // is 2 ^ 9 = 512. Its left side comes from parseUnary, so "-2 ^ 2" is (-2) ^ 2 =
                // 4.
                if (peek() == "^")
                {
                    next();
                    return number(Mathf.Pow(left.GetAsNumeric(), parsePower().GetAsNumeric()));
                }
                return left;
            }

            private IValueNode parseUnary()
            {
                string token = peek();
                // ! and unary - recurse into parseUnary, so they stack, as in "!!x" or "- -1".
                if (token == "!")
                {
                    next();
                    return boolean(!parseUnary().GetAsBoolean());
                }
                if (token == "-")
                {
                    next();
                    return number(-parseUnary().GetAsNumeric());
                }
                if (token == "(")
                {
                    next();
                    IValueNode inner = ParseOr();
                    // At the end of the tokens next throws first, so an unclosed "(1" reports an
                    // early end rather than a missing ')'.
                    if (next() != ")")
                    {
                        throw new FormatException("missing ')'");
                    }
                    return inner;
                }
                string operand = next();
                // An operator where an operand belongs, as in "1 + * 2", is rejected here; "."
                // passes so the join below can use it.
                if (Tokenizer.OperatorSplitter.IsMatch(operand) && operand != ".")
                {
                    throw new FormatException("unexpected '" + operand + "'");
                }
                // "1 . 5" and "a . b" are split by the tokenizer; they are one operand again.
                while (peek() == "." && Position + 1 < Tokens.Count)
                {
                    next();
                    operand += "." + next();
                }
                return resolveToken(operand);
            }

            private static IValueNode apply(string op, IValueNode left, IValueNode right)
            {
                // Both operands were resolved before apply runs, so || and && never spare the
                // resolver the right side.
                switch (op)
                {
                    case "||":
                    case "|": return boolean(left.GetAsBoolean() || right.GetAsBoolean());
                    case "&&":
                    case "&": return boolean(left.GetAsBoolean() && right.GetAsBoolean());
                    case "==":
                    case "=": return boolean(left.EquateWith(right));
                    case "!=": return boolean(!left.EquateWith(right));
                    case "<": return boolean(left.GetAsNumeric() < right.GetAsNumeric());
                    case ">": return boolean(left.GetAsNumeric() > right.GetAsNumeric());
                    case "<=": return boolean(left.GetAsNumeric() <= right.GetAsNumeric());
                    case ">=": return boolean(left.GetAsNumeric() >= right.GetAsNumeric());
                    case "+":
                        // Text joins text; numbers add.
                        if (!left.IsNumeric() || !right.IsNumeric())
                        {
                            // When either side is not numeric the texts are joined: "1 + a" gives
                            // "1a", and a null side adds no text.
                            return new LiteralValue(left.GetAsString() + right.GetAsString());
                        }
                        return number(left.GetAsNumeric() + right.GetAsNumeric());
                    case "-": return number(left.GetAsNumeric() - right.GetAsNumeric());
                    case "*": return number(left.GetAsNumeric() * right.GetAsNumeric());
                    case "/": return number(left.GetAsNumeric() / right.GetAsNumeric());
                    // Only % reaches the default, because it is the one BinaryLevels operator
                    // without a case. / and % work on floats, so "7 / 2" gives 3.5.
                    default: return number(left.GetAsNumeric() % right.GetAsNumeric());
                }
            }

            private static IValueNode number(float value)
            {
                // Invariant culture keeps "." as the decimal mark, so 2.5 is written "2.5" in any
                // locale and reads back through LiteralValue's invariant parsing.
                return new LiteralValue(value.ToString(CultureInfo.InvariantCulture));
            }

            private static IValueNode boolean(bool value)
            {
                // Lower-case words that bool.TryParse accepts when LiteralValue reads them back.
                return new LiteralValue(value ? "true" : "false");
            }
        }
    }
}
