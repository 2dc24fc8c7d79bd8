/*
 * Plain code-and-description pair implementing INosologico, with unchecked get/set properties and
 * a no-argument constructor.
 */
namespace Beans
{
	public class Nosologico : INosologico
	{
		private string codice;
		public string Codice
		{
			get { return codice; }
			set { codice = value; }
		}
		private string descrizione;
		public string Descrizione
		{
			get { return descrizione; }
			set { descrizione = value; }
		}
		public Nosologico()
		{
		}
	}
	
}
