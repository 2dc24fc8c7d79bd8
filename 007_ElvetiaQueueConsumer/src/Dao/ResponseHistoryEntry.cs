/*
 * Holds one response-history record as plain settable properties with no validation: a Parent key,
 * its own Id, the response text, a status and a nullable update time. IQueueDao.GetRHEntry returns
 * lists of these records.
 */
using System;

namespace Elvetia.Queue.Consumer.Dao
{
    public class ResponseHistoryEntry
    {
        #region Constructors

	    public ResponseHistoryEntry()
	    {
	    }

	    #endregion
        #region Properties

        private String _parent;
        public String Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        private String _id;
        public String Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private String _response;
        public String Response
        {
            get { return _response; }
            set { _response = value; }
        }

        private String _status;
        public String Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// The update time is nullable, so a record without one keeps null instead of a default
        /// date.
        /// </summary>
        private DateTime? _dateUpd;
        public DateTime? DateUpd
        {
            get { return _dateUpd; }
            set { _dateUpd = value; }
        }

        #endregion
    }
}
