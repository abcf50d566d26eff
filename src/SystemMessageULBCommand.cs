/// <summary>
/// Shows a SystemMessageULB as any system message is shown.
/// </summary>
public class SystemMessageULBCommand : SystemMessageCommand
{
	public SystemMessageULBCommand(SystemMessageULB message) : base(message)
	{
	}

	public static SystemMessageULBCommand FromMessage(SystemMessageULB message)
	{
		return new SystemMessageULBCommand(message);
	}
}
