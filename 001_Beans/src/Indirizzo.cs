/*
 * Mutable address holder implementing IIndirizzo: street, house number, postal code, province and
 * an IComune, each a plain get/set pair with no validation.
 */
namespace Beans
{
	public class Indirizzo : IIndirizzo
	{
		private string via;

		public string Via
		{
			get { return via; }
			set { via = value; }
		}
		private string numero;
		public string Numero
		{
			get { return numero;}
			set { numero = value; }
		}
		/// <summary>
		/// Starts as an empty Comune, so Comune is non-null until someone assigns null.
		/// </summary>
		private IComune comune = new Comune();
		public IComune Comune
		{
			get { return comune; }
			set { comune = value; }
		}
		private string cap;
		public string Cap
		{
			get { return cap; }
			set { cap = value; }
		}
		private string provincia;
		public string Provincia
		{
			get { return provincia;}
			set { provincia = value; }
		}
		public Indirizzo()
		{
			
		}
	}
}
