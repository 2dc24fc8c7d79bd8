/*
 * Builds a fixed-size login dialog in code and hands the typed credentials to DAO.LoginManager.
 * The manager connects through Globals.Sylenor and, on success, stores the user in Globals.User
 * before the dialog closes.
 */
using System;
using System.Windows.Forms;
using Elvetia.Sylenor.Contract;

namespace Elvetia.Common.CommonForms
{
    /// <summary>
    /// Login dialog: OK logs in on Globals.Sylenor and closes with DialogResult.OK only on success;
    /// on refusal it shows the host's message and stays open. Cancel closes it.
    /// </summary>
    public class Login : Form
    {
        private readonly TextBox textBoxUsername = new TextBox { Left = 100, Top = 15, Width = 170 };
        private readonly TextBox textBoxPassword = new TextBox { Left = 100, Top = 45, Width = 170, UseSystemPasswordChar = true };
        private readonly Button buttonOk = new Button { Text = "OK", Left = 110, Top = 80 };
        /// <summary>
        /// Its DialogResult of Cancel closes a modally shown dialog without any handler, and
        /// CancelButton below makes Esc do the same.
        /// </summary>
        private readonly Button buttonCancel = new Button { Text = "Annulla", Left = 195, Top = 80, DialogResult = DialogResult.Cancel };

        public Login()
        {
            Text = "Accesso";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(290, 120);
            Controls.Add(new Label { Text = "Utente", Left = 15, Top = 18, Width = 80 });
            Controls.Add(new Label { Text = "Password", Left = 15, Top = 48, Width = 80 });
            Controls.AddRange(new Control[] { textBoxUsername, textBoxPassword, buttonOk, buttonCancel });
            // AcceptButton makes Enter run buttonOk_Click. buttonOk has no DialogResult of its
            // own, so only the handler can close the dialog with OK.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            buttonOk.Click += buttonOk_Click;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string message = string.Empty;
            // A new manager is made for each click, over the shared Globals.Sylenor. When bAccept
            // returns false, message holds the text of the exception from the failed connection,
            // which is shown after the manager is disposed.
            using (DAO.LoginManager manager = new DAO.LoginManager(Globals.Sylenor))
            {
                if (manager.bAccept(textBoxUsername.Text, textBoxPassword.Text, ref message))
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
            }
            MessageBox.Show(message, "Sylenor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
