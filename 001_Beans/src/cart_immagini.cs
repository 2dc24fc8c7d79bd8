/*
 * Holds one image record of a patient chart: a code, an update date and time, an hour as text, a
 * row id, the user, a table name, an address string, a number, notes, a type and the data. It is a
 * plain data holder; strings start as empty strings, the number at 0 and the user as null.
 */
using System; using System.Collections.Generic; using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Beans
{	 
	 public class cart_immagini
	 {
		 public cart_immagini()
		 {
		 }
		

		#region Autogenerate
		
		
		#region codice
		
		private string _codice = String.Empty;
		
		public string codice
		{
			get{ return _codice; }
			set{ _codice = value; }
		}
		#endregion
		
		#region data_upd
		
		/// <summary>
		/// data_upd and time_last are non-nullable, so unset values read DateTime.MinValue.
		/// </summary>
		private DateTime _data_upd;
		
		public DateTime data_upd
		{
			get{ return _data_upd; }
			set{ _data_upd = value; }
		}
		#endregion
		
		#region time_last
		
		private DateTime _time_last;
		
		public DateTime time_last
		{
			get{ return _time_last; }
			set{ _time_last = value; }
		}
		#endregion
		
		#region ora
		
		private string _ora = String.Empty;
		
		public string Ora
		{
			get{ return _ora; }
			set{ _ora = value; }
		}
		#endregion
		
		#region rowid
		
		private string _rowid = String.Empty;
		
		public string rowid
		{
			get{ return _rowid; }
			set{ _rowid = value; }
		}
		#endregion
		
	
		#region userIdMw
		
		/// <summary>
		/// The only field without a default; it stays null until set.
		/// </summary>
		private IdMwUser _userIdMw;
		
		public IdMwUser userIdMw
		{
			get{ return _userIdMw; }
			set{ _userIdMw = value; }
		}
		#endregion

		
		#region tabella
		
		private string _tabella = String.Empty;
		
		public string tabella
		{
			get{ return _tabella; }
			set{ _tabella = value; }
		}
		#endregion
		
		#region indirizzo
		
		private string _indirizzo = String.Empty;
		
		public string indirizzo
		{
			get{ return _indirizzo; }
			set{ _indirizzo = value; }
		}
		#endregion
		
		#region numero
		
		private int _numero = 0;
		
		public int numero
		{
			get{ return _numero; }
			set{ _numero = value; }
		}
		#endregion
		
		#region note
		
		private string _note = String.Empty;
		
		public string note
		{
			get{ return _note; }
			set{ _note = value; }
		}
		#endregion
		
		#region tipo
		
		private string _tipo = String.Empty;
		
		public string tipo
		{
			get{ return _tipo; }
			set{ _tipo = value; }
		}
		#endregion
		
		#region dati
		
		/// <summary>
		/// The data are held as a string, so any binary content has to arrive already encoded as
		/// text.
		/// </summary>
		private string _dati = String.Empty;
		
		public string dati
		{
			get{ return _dati; }
			set{ _dati = value; }
		}
		#endregion

		#endregion
	 }
}
