/*
 * Delegate type for the Notify event, receiving the sender and NotifyArgs.
 */
namespace Elvetia.Queue.Consumer
{
	public delegate void NotifyEventHandler(object sender, NotifyArgs na);
}
