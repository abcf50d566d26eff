/*
 * Writer that sends either a message object or a simple message given by name.
 */
namespace solnerex.core.session
{
    public interface ISessionWriter
    {
        void Write(object message);
        void WriteSimpleMessage(string name);
    }
}
