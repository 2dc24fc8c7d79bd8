/*
 * Links a patient to a family through an id and the head-of-family id. IsCapoFamiglia is a stored
 * flag and is not computed by comparing Id with IdCapoFamiglia.
 */
using System; using System.Collections.Generic;

namespace Beans
{

    public class Famiglia
    {
        private IdMwUser _id;

        public IdMwUser Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private IdMwUser _idCapoFamiglia;

        public IdMwUser IdCapoFamiglia
        {
            get { return _idCapoFamiglia; }
            set { _idCapoFamiglia = value; }
        }

        private bool isCapoFamiglia;

        public bool IsCapoFamiglia
        {
            get { return isCapoFamiglia; }
            set { isCapoFamiglia = value; }
        }
    }
}
