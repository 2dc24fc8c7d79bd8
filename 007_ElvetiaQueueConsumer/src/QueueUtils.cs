/*
 * Converts named string parameters to and from a small XML form: a parameters element holding
 * parameter elements, each with a name attribute and the value as its text. DecodeParameters
 * builds the name-keyed dictionary that GetParametro and AddParameter work on. EncodeParameters
 * writes a list or that dictionary back out.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Elvetia.Queue.Consumer
{
	public class QueueParameter
	{
		private string _name;
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		private string _value;
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public QueueParameter(string Name, string Value)
		{
			this._name = Name;
			this._value = Value;
		}
	}

	public class QueueUtils
	{
        /// <summary>
        /// Returns an empty dictionary for null or empty input and for XML that fails to parse.
        /// When a name repeats, the first occurrence wins: values 1 and 2 under the name a yield a
        /// → 1.
        /// </summary>
        public static Dictionary<string, QueueParameter> DecodeParameters(
		    string Xml)
		{
			Dictionary<string, QueueParameter> _parameters
				= new Dictionary<string, QueueParameter>();

			try
			{
				if (!string.IsNullOrEmpty(Xml))
				{
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(Xml);
					XmlNodeList nodeList	= null;

					try
					{
						// The // path matches parameter elements under a parameters element at any
						// depth, not only at the root.
						nodeList = doc.SelectNodes("//parameters/parameter");
					}
					catch(Exception)
					{
						return _parameters;
					}

					foreach (XmlNode node in nodeList)
					{
						if (! _parameters.ContainsKey(node.Attributes["name"].Value))
						{
							QueueParameter p
								= new QueueParameter(
								node.Attributes["name"].Value, node.InnerText);

							_parameters.Add(p.Name, p);
						}
					}
				}
			}
			catch (XmlException)
			{
				// Problema di parsing: ignoro
			}

			return _parameters;
		}

        /// <summary>
        /// Element order follows the list, and duplicate names are all written out.
        /// DecodeParameters would later keep only the first of them.
        /// </summary>
        public static string EncodeParameters(List<QueueParameter> Parameters)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<parameters/>");

			foreach (QueueParameter p in Parameters)
			{
				XmlElement elem = doc.CreateElement("parameter");
				elem.InnerText = p.Value;

				XmlAttribute attr = doc.CreateAttribute("name");
				attr.Value = p.Name;

				elem.Attributes.Append(attr);
				doc.DocumentElement.AppendChild(elem);
			}

			return doc.InnerXml;
		}

        /// <summary>
        /// Writes each entry's QueueParameter.Name, not the dictionary key. The two match when the
        /// dictionary came from DecodeParameters or AddParameter.
        /// </summary>
        public static string EncodeParameters(Dictionary<string, QueueParameter> Parameters)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<parameters/>");

			foreach (KeyValuePair<string, QueueParameter> kvp in Parameters)
			{
				XmlElement elem = doc.CreateElement("parameter");
				elem.InnerText = kvp.Value.Value;

				XmlAttribute attr = doc.CreateAttribute("name");
				attr.Value = kvp.Value.Name;

				elem.Attributes.Append(attr);
				doc.DocumentElement.AppendChild(elem);
			}

			return doc.InnerXml;
		}

        /// <summary>
        /// Returns the empty string rather than null when the name is absent.
        /// </summary>
        public static string GetParametro(Dictionary<string, QueueParameter> parametri, string nomeParametro)
        {
            QueueParameter param = null;

            if (parametri.TryGetValue(nomeParametro, out param))
            {
                return param.Value;
            }
            else
                return "";
        }

        /// <summary>
        /// When the name already exists, the stored QueueParameter is updated in place, so its key
        /// and Name stay unchanged; otherwise a new one is added.
        /// </summary>
        public static void AddParameter(Dictionary<string, QueueParameter> parameters, string parameterName, string parameterValue)
        {
            QueueParameter param = null;

            if (parameters.TryGetValue(parameterName, out param))
            {
                param.Value = parameterValue;
            }
            else
            {
                parameters.Add(parameterName, new QueueParameter(parameterName, parameterValue));
            }
        }
	}
}
