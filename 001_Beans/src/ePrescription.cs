/*
 * Holds four values fixed by the constructor and exposed only through getters, so the fields
 * cannot be reassigned after creation. The constructor accepts any value, including null, and Data
 * stays a string with no date parsing.
 */
using Beans.Interface;

namespace Beans
{
    public class ePrescription
    {
        private string _id_paziente, _data, _id_prescription;
        private IdMwUser _id_user;

        public string IdPaziente
        {
            get { return _id_paziente; }
        }
        public string Data
        {
            get { return _data; }
        }
        public string IdPrescription
        {
            get { return _id_prescription; }
        }
        public IdMwUser IdUser
        {
            get { return _id_user; }
        }

        public ePrescription(string vIdPaziente, string vData, string vIdPrescription, IdMwUser vIdUser)
        {
            _id_paziente = vIdPaziente;
            _data = vData;
            _id_prescription = vIdPrescription;
            _id_user = vIdUser;
        }
    }
}
