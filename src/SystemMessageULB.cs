using core.data.JSON;

/// <summary>
/// A system message sent under its own name; CommandParser gives it a command of its own.
/// </summary>
[SolnerexJsonMessage(false)]
public class SystemMessageULB : SystemMessage
{
}
