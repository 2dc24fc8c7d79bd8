/*
 * Holds a postal code with its town and province. Values are set once through the constructor and
 * read through get-only properties, so an instance cannot change afterwards.
 */
using System; using System.Collections.Generic;
namespace Beans
{
    public class Cap {
        private string _cap = String.Empty;
        /// <summary>
        /// Id returns the postal code itself.
        /// </summary>
        public String Id {
            get { return _cap;}
        }

        private string _comune = String.Empty;
        public String Comune {
            get { return _comune;}
        }

        private string _provincia = String.Empty;
        public String Provincia {
            get { return _provincia;}
        }

        public Cap(string Cap, string Comune, string Provincia)
        {
            _cap = Cap;
            _comune = Comune;
            _provincia = Provincia;
        }
    }

}
