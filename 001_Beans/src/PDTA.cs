/*
 * Holds a PDTA record for one patient: text values and yes/no flags, most paired with a nullable
 * date, plus two lists of detail records of types DiabetePDTA and BPCOpdta. DiabetePDTA, also
 * defined here, pairs each of its values with a date in the same way. Both classes expose every
 * field twice, as a public field and as a property over it, so the two routes share storage.
 * Nothing converts or checks values: numbers are kept as strings, and no value is tied to its
 * date.
 */
using System;
using System.Collections.Generic;


namespace Beans
{
    public class PDTA
    {
        /// <summary>
        /// Set by the parameterized constructor or afterwards. The parameterless constructor leaves
        /// it null.
        /// </summary>
        public string codicePaziente;
        /// <summary>
        /// Held as text, for example "24.5", with no parsing, so any string, including an empty
        /// one, is accepted.
        /// </summary>
        public string bmi;
        public DateTime? dateBmi;
        /// <summary>
        /// Each reg flag has its own date. A flag can be false with a date set, or true with a null
        /// date, because no code ties the two together.
        /// </summary>
        public bool regAbitudineFumo;
        public DateTime? dateFumo;
        public bool regConsumoAlcool;
        public DateTime? dateAlcool;
        public bool regAttivitaFisica;
        public DateTime? dateAttivitaFisica;
        /// <summary>
        /// These two strings start as "NON ATTIV" only through the parameterless constructor.
        /// </summary>
        public string regCounsellingTabagismo;
        public string regCounsellingAlcool;
        public string regMCV10Anni;
        public DateTime? dateMCV10Anni;

        /// <summary>
        /// Each constructor creates both lists empty, and neither list is ever passed in, so detail
        /// records are added afterwards.
        /// </summary>
        public List<DiabetePDTA> listDiabete;
        public List<BPCOpdta> listBPCO;

        /// <summary>
        /// Apart from the two counselling strings, every assignment here sets the value the field
        /// would have anyway, null or false.
        /// </summary>
        public PDTA()
        {
            this.bmi = null;
            this.dateBmi = null;
            this.regAbitudineFumo = false;
            this.dateFumo = null;
            this.regConsumoAlcool = false;
            this.dateAlcool = null;
            this.regAttivitaFisica = false;
            this.dateAttivitaFisica = null;
            this.regCounsellingTabagismo = "NON ATTIV";
            this.regCounsellingAlcool = "NON ATTIV";
            this.regMCV10Anni = null;
            this.dateMCV10Anni = null;

            this.listDiabete = new List<DiabetePDTA>();
            this.listBPCO = new List<BPCOpdta>();
        }

        /// <summary>
        /// Copies each argument into its field with no defaults, so a null counselling argument
        /// stays null instead of becoming "NON ATTIV".
        /// </summary>
        public PDTA(string _codicePaziente, string _bmi, DateTime? _dateBmi,
                    bool _RegAbitudineFumo, DateTime? _dateFumo, bool _RegConsumoAlcool, DateTime? _dateAlcool,
                    bool _RegAttivitaFisica, DateTime? _dateAttivitaFisica, string _RegCounsellingTabagismo, string _RegCounsellingAlcool,
                    string _RegMCV10Anni, DateTime? _dateMCV10Anni)
        {
            this.codicePaziente = _codicePaziente;
            this.bmi = _bmi;
            this.dateBmi = _dateBmi;
            this.regAbitudineFumo = _RegAbitudineFumo;
            this.dateFumo = _dateFumo;
            this.regConsumoAlcool = _RegConsumoAlcool;
            this.dateAlcool = _dateAlcool;
            this.regAttivitaFisica = _RegAttivitaFisica;
            this.dateAttivitaFisica = _dateAttivitaFisica;
            this.regCounsellingTabagismo = _RegCounsellingTabagismo;
            this.regCounsellingAlcool = _RegCounsellingAlcool;
            this.regMCV10Anni = _RegMCV10Anni;
            this.dateMCV10Anni = _dateMCV10Anni;
            // The lists are fresh for each instance, so two PDTA objects share one only if a
            // setter puts the same list into both.
            this.listDiabete = new List<DiabetePDTA>();
            this.listBPCO = new List<BPCOpdta>();
        }


        #region get set
        public string CodicePaziente
        {
            get { return codicePaziente; }
            set { codicePaziente = value; }
        }
        public string Bmi
        {
            get { return bmi; }
            set { bmi = value; }
        }
        public DateTime? DateBmi
        {
            get { return dateBmi; }
            set { dateBmi = value; }
        }
        public bool RegAbitudineFumo
        {
            get { return regAbitudineFumo; }
            set { regAbitudineFumo = value; }
        }
        public DateTime? DateFumo
        {
            get { return dateFumo; }
            set { dateFumo = value; }
        }
        public bool RegConsumoAlcool
        {
            get { return regConsumoAlcool; }
            set { regConsumoAlcool = value; }
        }
        public DateTime? DateAlcool
        {
            get { return dateAlcool; }
            set { dateAlcool = value; }
        }
        public bool RegAttivitaFisica
        {
            get { return regAttivitaFisica; }
            set { regAttivitaFisica = value; }
        }
        public DateTime? DateAttivitaFisica
        {
            get { return dateAttivitaFisica; }
            set { dateAttivitaFisica = value; }
        }
        public string RegCounsellingTabagismo
        {
            get { return regCounsellingTabagismo; }
            set { regCounsellingTabagismo = value; }
        }
        public string RegCounsellingAlcool
        {
            get { return regCounsellingAlcool; }
            set { regCounsellingAlcool = value; }
        }
        public string RegMCV10Anni
        {
            get { return regMCV10Anni; }
            set { regMCV10Anni = value; }
        }
        public DateTime? DateMCV10Anni
        {
            get { return dateMCV10Anni; }
            set { dateMCV10Anni = value; }
        }
        /// <summary>
        /// The setter swaps in a whole new list. Code holding the previous list keeps its own
        /// reference and no longer sees changes made through this object.
        /// </summary>
        public List<DiabetePDTA> ListDiabete
        {
            get { return listDiabete; }
            set { listDiabete = value; }
        }
        public List<BPCOpdta> ListBPCO
        {
            get { return listBPCO; }
            set { listBPCO = value; }
        }
        #endregion

    }


    /// <summary>
    /// One detail entry of a PDTA's listDiabete, built the same way: public fields, properties over
    /// them and two constructors.
    /// </summary>
    public class DiabetePDTA
    {
        /// <summary>
        /// Each value is paired with the date field that follows it; regICDIXdiabete goes with
        /// dataDiagnosi.
        /// </summary>
        public string regICDIXdiabete;
        public DateTime? dataDiagnosi;
        public string regGlicata;
        public DateTime? dataRegGlicata;
        /// <summary>
        /// regPao is the only bool here, and the others are strings, so an unset regPao reads false
        /// instead of null.
        /// </summary>
        public bool regPao;
        public DateTime? dataRegPao;
        public string regCreatinina;
        public DateTime? dataRegCreatinina;
        public string regMicroAlbuminuria;
        public DateTime? dataRegMicroAlbuminuria;
        public string regColesteroloLDL;
        public DateTime? dataRegColesteroloLDL;
        public string regFundus;
        public DateTime? dataFundus;

        /// <summary>
        /// All these assignments equal the C# defaults, so this constructor gives the same object
        /// as one with an empty body.
        /// </summary>
        public DiabetePDTA()
        {
            this.regICDIXdiabete = null;
            this.dataDiagnosi = null;
            this.regGlicata = null;
            this.dataRegGlicata = null;
            this.regPao = false;
            this.dataRegPao = null;
            this.regCreatinina = null;
            this.dataRegCreatinina = null;
            this.regMicroAlbuminuria = null;
            this.dataRegMicroAlbuminuria = null;
            this.regColesteroloLDL = null;
            this.dataRegColesteroloLDL = null;
            this.regFundus = null;
            this.dataFundus = null;
        }

        /// <summary>
        /// Arguments follow field order, each value before its date. Two adjacent DateTime? or
        /// string arguments can be swapped without a compile error, so callers must keep the order.
        /// </summary>
        public DiabetePDTA(
                            string _regICDIXdiabete, DateTime? _dataDiagnosi, string _regGlicata, DateTime? _dataRegGlicata, bool _regPao, DateTime? _dataRegPao,
                            string _regCreatinina, DateTime? _dataRegCreatinina, string _regMicroAlbuminuria, DateTime? _dataRegMicroAlbuminuria, 
                            string _regColesteroloLDL, DateTime? _dataRegColesteroloLDL, string _regFundus, DateTime? _dataFundus)
        {
            this.regICDIXdiabete = _regICDIXdiabete;
            this.dataDiagnosi = _dataDiagnosi;
            this.regGlicata = _regGlicata;
            this.dataRegGlicata = _dataRegGlicata;
            this.regPao = _regPao;
            this.dataRegPao = _dataRegPao;
            this.regCreatinina = _regCreatinina;
            this.dataRegCreatinina = _dataRegCreatinina;
            this.regMicroAlbuminuria = _regMicroAlbuminuria;
            this.dataRegMicroAlbuminuria = _dataRegMicroAlbuminuria;
            this.regColesteroloLDL = _regColesteroloLDL;
            this.dataRegColesteroloLDL = _dataRegColesteroloLDL;
            this.regFundus = _regFundus;
            this.dataFundus = _dataFundus;

        }

        #region get set
        /// <summary>
        /// These properties read and write the public fields directly, with no checks.
        /// </summary>
        public string RegICDIXdiabete
        {
            get { return regICDIXdiabete; }
            set { regICDIXdiabete = value; }
        }
        public DateTime? DataDiagnosi
        {
            get { return dataDiagnosi; }
            set { dataDiagnosi = value; }
        }
        public string RegGlicata
        {
            get { return regGlicata; }
            set { regGlicata = value; }
        }
        public DateTime? DataRegGlicata
        {
            get { return dataRegGlicata; }
            set { dataRegGlicata = value; }
        }
        public bool RegPao
        {
            get { return regPao; }
            set { regPao = value; }
        }
        public DateTime? DataRegPao
        {
            get { return dataRegPao; }
            set { dataRegPao = value; }
        }
        public string RegCreatinina
        {
            get { return regCreatinina; }
            set { regCreatinina = value; }
        }
        public DateTime? DataRegCreatinina
        {
            get { return dataRegCreatinina; }
            set { dataRegCreatinina = value; }
        }
        public string RegMicroAlbuminuria
        {
            get { return regMicroAlbuminuria; }
            set { regMicroAlbuminuria = value; }
        }
        public DateTime? DataRegMicroAlbuminuria
        {
            get { return dataRegMicroAlbuminuria; }
            set { dataRegMicroAlbuminuria = value; }
        }
        public string RegColesteroloLDL
        {
            get { return regColesteroloLDL; }
            set { regColesteroloLDL = value; }
        }
        public DateTime? DataRegColesteroloLDL
        {
            get { return dataRegColesteroloLDL; }
            set { dataRegColesteroloLDL = value; }
        }
        public string RegFundus
        {
            get { return regFundus; }
            set { regFundus = value; }
        }
        public DateTime? DataFundus
        {
            get { return dataFundus; }
            set { dataFundus = value; }
        }

        #endregion
    }
}
