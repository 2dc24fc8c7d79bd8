/*
 * Holds one queue record: its data, response, contact details, status, protocol, type, user,
 * project, a binary blob and its insert, update and send times. The record round-trips through
 * ISerializable, where GetObjectData writes each field under a fixed key and the deserialization
 * constructor reads the same keys back. SERIALIZE and DESERIALIZE wrap that process in an
 * XmlFormatter to turn an entry into an XML string and back.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Utility;
using Beans;

namespace Elvetia.Queue.Consumer.Dao
{
	/// <summary>
	/// The class uses a custom ISerializable implementation, so the stored keys are the fixed
	/// strings below and not the private field names.
	/// </summary>
	[Serializable()]
	public class QueueEntry : ISerializable
	{
		#region PROPERTIES

		private String _id;
		public String Id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		private String _data;
		public String Data
		{
			get { return _data; }
			set { _data = value; }
		}
		
		private String _response;
		public String Response
		{
			get { return _response; }
			set { _response = value; }
		}
		
		private String _mailAddress;
		public String MailAddress
		{
			get { return _mailAddress; }
			set { _mailAddress = value; }
		}
		
		private String _mobileNumber;
		public String MobileNumber
		{
			get { return _mobileNumber; }
			set { _mobileNumber = value; }
		}
		
		private String _status;
		public String Status
		{
			get { return _status; }
			set { _status = value; }
		}
		
		/// <summary>
		/// The update time is nullable so an entry can lack it; DateSend and DateIns follow the
		/// same rule.
		/// </summary>
		private DateTime? _dateUpd;
		public DateTime? DateUpd
		{
			get { return _dateUpd; }
			set { _dateUpd = value; }
		}
		
		private String _certificateName;
		public String CertificateName
		{
			get { return _certificateName; }
			set { _certificateName = value; }
		}
		
		/// <summary>
		/// Binary payload that is serialized alongside the text fields; it may be null.
		/// </summary>
		private byte[] _blob;
		public byte[] Blob
		{
			get { return _blob; }
			set { _blob = value; }
		}
		
		private DateTime? _dateSend;
		public DateTime? DateSend
		{
			get { return _dateSend; }
			set { _dateSend = value; }
		}
		
		private String _protocol;
		public String Protocol
		{
			get { return _protocol; }
			set { _protocol = value; }
		}
		
		private String _recordType;
		public String RecordType
		{
			get { return _recordType; }
			set { _recordType = value; }
		}
		
		private String _subType;
		public String Subtype
		{
			get { return _subType; }
			set { _subType = value; }
		}
		
		private IdMwUser _userIdMw;
		public IdMwUser UserIdMw
		{
			get { return _userIdMw; }
			set { _userIdMw = value; }
		}
		
		private String _prescriptionId;
		public String PrescriptionId
		{
			get { return _prescriptionId; }
			set { _prescriptionId = value; }
		}
		
		private DateTime? _dateIns;
		public DateTime? DateIns
		{
			get { return _dateIns; }
			set { _dateIns = value; }
		}
		
		private String _dataSend;
		public String DataSend
		{
			get { return _dataSend; }
			set { _dataSend = value; }
		}

		private String _projectName;
		public String ProjectName
		{
			get { return _projectName; }
			set { _projectName = value; }
		}

		#endregion

		#region Constructors

		public QueueEntry()
		{
		}

		public QueueEntry(SerializationInfo info, StreamingContext context)
		{
			// These keys must match those written by GetObjectData. A missing string key throws,
			// because only the date and blob reads are guarded.
			_id = info.GetString("Id");
			_data = info.GetString("Data");
			_response = info.GetString("Response");
			_mailAddress = info.GetString("MailAddress");
			_mobileNumber = info.GetString("MobileNumber");
			_status = info.GetString("Status");

			// Any exception while reading a date, such as an absent entry, leaves the field null
			// instead of failing the whole object.
			try
			{
				_dateUpd = info.GetDateTime("DateUpd");
			}
			catch (Exception)
			{
				_dateUpd = null;
			}

			_certificateName = info.GetString("CertificateName");

			try
			{
				// Either a failed read or a value that is not a byte array leaves Blob null.
				_blob = info.GetValue("Blob", typeof(byte[])) as byte[];
			}
			catch (Exception)
			{
				_blob = null;
			}

			try
			{
				_dateSend = info.GetDateTime("DateSend");
			}
			catch (Exception)
			{
				_dateSend = null;
			}

			_protocol = info.GetString("Protocol");
			_recordType = info.GetString("RecordType");
			_subType = info.GetString("Subtype");
			// The user is stored only as its IdEsa string and is rebuilt here through
			// IdMwUser.GetIdMw.
			_userIdMw = IdMwUser.GetIdMw(info.GetString("Userid"));
			_prescriptionId = info.GetString("PrescriptionId");

			try
			{
				_dateIns = info.GetDateTime("DateIns");
			}
			catch (Exception)
			{
				_dateIns = null;
			}

			_dataSend = info.GetString("DataSend");
			_projectName = info.GetString("ProjectName");
		}

		/// <summary>
		/// Writes every field under the keys that the deserialization constructor reads. UserIdMw
		/// must be non-null, because its IdEsa is dereferenced.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Id", this.Id);
			info.AddValue("Data", this.Data);
			info.AddValue("Response", this.Response);
			info.AddValue("MailAddress", this.MailAddress);
			info.AddValue("MobileNumber", this.MobileNumber);
			info.AddValue("Status", this.Status);
			info.AddValue("DateUpd", this.DateUpd);
			info.AddValue("CertificateName", this.CertificateName);
			info.AddValue("Blob", this.Blob);
			info.AddValue("DateSend", this.DateSend);
			info.AddValue("Protocol", this.Protocol);
			info.AddValue("RecordType", this.RecordType);
			info.AddValue("Subtype", this.Subtype);
			info.AddValue("Userid", this.UserIdMw.IdEsa);
			info.AddValue("PrescriptionId", this.PrescriptionId);
			info.AddValue("DateIns", this.DateIns);
			info.AddValue("DataSend", this.DataSend);
			info.AddValue("ProjectName", this.ProjectName);
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serializes into a memory stream, rewinds the stream so SqlXml reads from the first byte,
		/// and returns the XML text from SqlXml.Value.
		/// </summary>
		public string SERIALIZE()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				XmlFormatter serializer = new XmlFormatter(typeof(QueueEntry));
				serializer.Serialize(stream, this);

				stream.Position = 0;

				SqlXml ws = new SqlXml(stream);
				return ws.Value;
			}
		}

		/// <summary>
		/// Reverses SERIALIZE: it encodes the string as UTF-8 bytes and lets XmlFormatter rebuild
		/// the object, which is then cast to QueueEntry.
		/// </summary>
		public static QueueEntry DESERIALIZE(string data)
		{
			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(data)))
			{
                XmlFormatter serializer = new XmlFormatter(typeof(QueueEntry));
				return (QueueEntry)serializer.Deserialize(stream);
			}
		}

		#endregion
	}
}
