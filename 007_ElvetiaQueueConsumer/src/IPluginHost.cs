/*
 * Host contract through which a plugin passes feedback text back.
 */
namespace Elvetia.Queue.Consumer
{
	public interface IPluginHost
	{
		void Feedback(string Feedback, IQueuePlugin Plugin);
	}
}
