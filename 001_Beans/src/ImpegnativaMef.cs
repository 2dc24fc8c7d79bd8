/*
 * Wraps an Impegnativa together with its own Id, IdPaziente, CfPaziente, Data, Bar1, Bar2 and
 * Protocollo. These fields are separate from the wrapped object, which has its own Id, IdPaziente,
 * Data and Protocollo. Nothing here keeps the two sets in step, so code must choose which copy it
 * reads.
 */
using System;

namespace Beans
{
    public class ImpegnativaMef
    {
        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string idpaziente;
        public string IdPaziente
        {
            get { return idpaziente; }
            set { idpaziente = value; }
        }

        private string cfpaziente;
        public string CfPaziente
        {
            get { return cfpaziente; }
            set { cfpaziente = value; }
        }

        /// <summary>
        /// Not nullable; an unset value reads as DateTime.MinValue.
        /// </summary>
        private DateTime data;
        public DateTime Data
        {
            get { return data; }
            set { data = value; }
        }

        private string bar1;
        public string Bar1
        {
            get { return bar1; }
            set { bar1 = value; }
        }

        private string bar2;
        public string Bar2
        {
            get { return bar2; }
            set { bar2 = value; }
        }

        private string protocollo;
        public string Protocollo
        {
            get { return protocollo; }
            set { protocollo = value; }
        }

        /// <summary>
        /// Stores the reference as assigned and is null until set, so edits to that Impegnativa are
        /// visible through this property.
        /// </summary>
        private Impegnativa impegnativa;
        public Impegnativa Impegnativa
        {
            get { return impegnativa; }
            set { impegnativa = value; }
        }
    }
}
