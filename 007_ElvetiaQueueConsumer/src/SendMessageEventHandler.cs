/*
 * Delegate type for the SendMessage event, receiving the sender and SendMessageArgs.
 */
namespace Elvetia.Queue.Consumer
{
	public delegate void SendMessageEventHandler(object sender, SendMessageArgs na);
}
