/*
 * Wraps a log message together with a codice fiscale and a regione, and holds the message either
 * as a JObject or as text. The Message getter turns text into a JObject on first read and caches
 * it. ToString serializes the public properties, so it reads the message through that getter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Elvetia.Log
{
    public class LoggerObject
    {
        // the underlying field for the message property
        private string message;

        // the underlying field for codice fiscale property
        private string codiceFiscale;

        // the underlying field for regione property
        private string regione;

        // the underlying field for message in json format property
        private JObject jMessage;

        public LoggerObject(object message, string codiceFiscale, string regione)
        {
            // The type check is exact, so only a JObject itself is kept as JSON. Anything else is
            // stored as the text from its ToString.
            if (message.GetType() == typeof(JObject))
            {
                this.message = null;
                jMessage = message as JObject;
            }
            else
            {
                this.message = message.ToString();
                jMessage = null;
            }

            this.codiceFiscale = codiceFiscale;
            this.regione = regione;
        }

        public JObject Message
        {
            get
            {
                if (jMessage != null)
                    return jMessage;

                // With neither form set, a new empty object is returned and is not cached.
                if (message == null)
                    return new JObject();

                try
                {
                    jMessage = JObject.Parse(message);
                }
                catch (Exception)
                {
                    // Text that is not a JSON object, such as "hello" or "[1]", is wrapped as
                    // {"Value":"hello"}. The wrapped result is cached just like a parsed one.
                    jMessage = new JObject();
                    jMessage.Add("Value", message);
                }

                return jMessage;
            }
            set
            {
                // A value set here wins over the stored text, since the getter checks jMessage
                // first.
                jMessage = value;
            }
        }

        public string CodiceFiscale
        {
            get
            {
                return codiceFiscale;
            }
            set
            {
                codiceFiscale = value;
            }
        }

        public string Regione
        {
            get
            {
                return regione;
            }
            set
            {
                regione = value;
            }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
