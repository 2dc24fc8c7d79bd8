/*
 * Holds one user id in two forms, IdEsa and IdStr, and derives both from whichever single string
 * is given. The value constructor and both setters go through setIdMwUser, so setting either form
 * rebuilds both together; Equals compares both.
 */
using System; using System.Collections.Generic;
namespace Beans
{
    public class IdMwUser
    {
        private string idEsa;
        public string IdEsa
        {
            get { return idEsa; }
            set { setIdMwUser(value); }
        }
        private string idStr;
        public string IdStr
        {
            get { return idStr; }
            set { setIdMwUser(value); }
        }

        public IdMwUser()
        {

        }

        public IdMwUser(string idMw)
        {
            setIdMwUser(idMw);
        }

        /// <summary>
        /// A 7-character input is taken as IdStr and passed to Utils.ConvertToHex for IdEsa; any
        /// other length is taken as IdEsa and passed to Utils.ConvertHexToString for IdStr. The
        /// input must not be null, since Length is read at once.
        /// </summary>
        private void setIdMwUser(string idMw)
        {
            idEsa = idMw.Length == 7 ? Utils.ConvertToHex(idMw) : idMw;
            idStr = idMw.Length != 7 ? Utils.ConvertHexToString(idMw) : idMw;
        }

        /// <summary>
        /// Returns null for an empty string or one containing "ERRORE" instead of building an id.
        /// </summary>
        public static IdMwUser GetIdMw(string idMw)
        {
            IdMwUser iddd = null;
            if (idMw.Length > 0 && !idMw.Contains("ERRORE"))
            {
                iddd = new IdMwUser(idMw);
            }
            return iddd;
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else
            {
                IdMwUser p = obj as IdMwUser;
                if (p == null)
                {
                    return false;
                }
                return ((idEsa == p.idEsa) && (idStr == p.IdStr)); // Return true if the fields match
            }
        }
    }
}
