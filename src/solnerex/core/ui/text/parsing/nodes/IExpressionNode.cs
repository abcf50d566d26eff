/*
 * Node contracts for a parsed expression tree. Every node converts to a boolean and can be
 * compared with another node. Operators hold one or two operand nodes, and value nodes report and
 * convert their kind.
 */
using System.Collections;

namespace solnerex.core.ui.text.parsing.nodes {
    public interface IBinaryOperator : IExpressionNode {
        IExpressionNode LeftOperand { get; }
        IExpressionNode RightOperand { get; }
    }

    public interface IExpressionNode {
        bool GetAsBoolean();
        bool EquateWith(IExpressionNode otherNode);
    }

    public interface IUnaryOperator : IExpressionNode {
        IExpressionNode Operand { get; }
    }

    public interface IValueNode : IExpressionNode {
        bool IsNumeric();
        bool IsBoolean();
        bool IsNull();
        float GetAsNumeric();
        string GetAsString();
        IEnumerable GetAsArray();
    }
}
