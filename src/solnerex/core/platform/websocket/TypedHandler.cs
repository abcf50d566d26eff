/*
 * Signature of a handler for one TypedMessage subclass, called with that message.
 */
namespace solnerex.core.platform.websocket
{
	public delegate void TypedHandler<T>(T message) where T : TypedMessage;
}
