/*
 * Expression-tree contracts for text parsing: every node can be read as a boolean and compared
 * with another node, binary and unary operators expose their operand nodes, and value nodes report
 * their kind and convert to a number, string or enumerable array.
 */
using System.Collections;

namespace solnerex.core.ui.text.parsing.nodes
{
	public interface IExpressionNode
	{
		bool GetAsBoolean();
		bool EquateWith(IExpressionNode otherNode);
	}

	public interface IBinaryOperator : IExpressionNode
	{
		IExpressionNode LeftOperand { get; }
		IExpressionNode RightOperand { get; }
	}

	public interface IUnaryOperator : IExpressionNode
	{
		IExpressionNode Operand { get; }
	}

	public interface IValueNode : IExpressionNode
	{
		bool IsNumeric();
		bool IsBoolean();
		bool IsNull();
		float GetAsNumeric();
		string GetAsString();
		IEnumerable GetAsArray();
	}
}
