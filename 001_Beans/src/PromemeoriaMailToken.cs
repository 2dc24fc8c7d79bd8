/*
 * Pairs a MemoryStream with an Entry string; it holds the stream reference but never disposes or
 * rewinds it.
 */
using System.IO;

namespace Beans
{
	public class PromemeoriaMailToken
	{
		private MemoryStream _promemmoriaStream;
		private string _entry;

		public MemoryStream PromemmoriaStream
		{
			get { return _promemmoriaStream; }
			set { _promemmoriaStream = value; }
		}

		public string Entry
		{
			get { return _entry; }
			set { _entry = value; }
		}
	}
}
