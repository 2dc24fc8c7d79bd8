/*
 * Notification kinds carried by NotifyArgs: Info or Error.
 */
namespace Elvetia.Queue.Consumer
{
	public enum NotifyType { Info, Error }
}
