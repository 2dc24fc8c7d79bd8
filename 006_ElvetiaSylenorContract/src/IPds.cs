/*
 * Declares a contract for chat status, login and logout, user registration, and prescription push
 * and preview. It holds no state, so all behavior comes from its implementation.
 */
using System;

namespace Elvetia.Sylenor.Contract
{
    public interface IPds
    {
        string GetChatStatus();

        /// <summary>
        /// Login takes credentials, user id and role, plus two client flags, a message and a web
        /// manager, and reports success as a bool.
        /// </summary>
        bool Login(String username, String password, String userId, String role, bool startThinChatClient,bool LoginClient, String LoginMsg,IMilleWebManager webmanager);

        bool Logout(String userId);

        /// <summary>
        /// Prescription data travels as separate string payloads alongside the sender, receiver,
        /// patient and prescription ids.
        /// </summary>
        bool PrescriptionPush(
            String qDataExt,
            String qDataInt,
            String senderId,
            String patientId,
            String prescriptionId,
            String qDataPrint,
            String receiverId,
            String project,
            String dataSetVersion,
            String iup,
            bool noCheck
        );


        void AddUser(string userId, string username, string password, string role);

        void ClearUsers(bool dummy);

        void Verbose();

        string PrescriptionPreview(String printBuffer, String CDA, String projectName, bool deleteButton, string xsl,bool printButton, string customButton1, string customButton2, string customButton3);

        string PrescriptionDematPreview(String fileName, String assemblyName, String parameters);

        void InvioFlussoIVAQC();

        void InizioCicloPrescrittivo();

        void FineCicloPrescrittivo();

        string GetMySostituteIdMwEsa(string userId);
    }
}
