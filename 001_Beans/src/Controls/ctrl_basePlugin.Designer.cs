namespace Beans.Controls
{
    partial class ctrl_basePlugin
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_Status = new System.Windows.Forms.Label();
            this.txt_LockMessage = new System.Windows.Forms.TextBox();
            this.chk_LockServices = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lbl_Status
            // 
            this.lbl_Status.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Status.BackColor = System.Drawing.Color.Lime;
            this.lbl_Status.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_Status.Location = new System.Drawing.Point(171, 5);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(50, 23);
            this.lbl_Status.TabIndex = 12;
            // 
            // txt_LockMessage
            // 
            this.txt_LockMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_LockMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.txt_LockMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_LockMessage.ForeColor = System.Drawing.Color.Black;
            this.txt_LockMessage.Location = new System.Drawing.Point(-1, 34);
            this.txt_LockMessage.Multiline = true;
            this.txt_LockMessage.Name = "txt_LockMessage";
            this.txt_LockMessage.ReadOnly = true;
            this.txt_LockMessage.Size = new System.Drawing.Size(226, 151);
            this.txt_LockMessage.TabIndex = 11;
            // 
            // chk_LockServices
            // 
            this.chk_LockServices.Appearance = System.Windows.Forms.Appearance.Button;
            this.chk_LockServices.AutoSize = true;
            this.chk_LockServices.Location = new System.Drawing.Point(3, 5);
            this.chk_LockServices.Name = "chk_LockServices";
            this.chk_LockServices.Size = new System.Drawing.Size(50, 23);
            this.chk_LockServices.TabIndex = 10;
            this.chk_LockServices.Text = "Blocca";
            this.chk_LockServices.UseVisualStyleBackColor = true;
            // 
            // ctrl_basePlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_Status);
            this.Controls.Add(this.txt_LockMessage);
            this.Controls.Add(this.chk_LockServices);
            this.Name = "ctrl_basePlugin";
            this.Size = new System.Drawing.Size(224, 188);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label lbl_Status;
        public System.Windows.Forms.TextBox txt_LockMessage;
        public System.Windows.Forms.CheckBox chk_LockServices;
    }
}
