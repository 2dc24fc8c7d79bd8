using System;
using System.IO;
using System.Runtime.Serialization;

namespace Utility
{
	/// <summary>
	/// Writes an object of the given type to a stream as XML and reads it back; an ISerializable
	/// type is written through its GetObjectData and rebuilt by its serialization constructor.
	/// </summary>
	public class XmlFormatter
	{
		private readonly DataContractSerializer serializer;

		public XmlFormatter(Type type)
		{
			this.serializer = new DataContractSerializer(type);
		}

		public void Serialize(Stream stream, object graph)
		{
			this.serializer.WriteObject(stream, graph);
		}

		public object Deserialize(Stream stream)
		{
			return this.serializer.ReadObject(stream);
		}
	}
}
