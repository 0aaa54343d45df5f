namespace MSProjectCore
{
    partial class FormConnect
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbUrl = new System.Windows.Forms.TextBox();
            this.lbUrl = new System.Windows.Forms.Label();
            this.lbProtocol = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbLog = new System.Windows.Forms.CheckBox();
            this.cmbProtocol = new System.Windows.Forms.ComboBox();
            this.btnSignInWithBrowser = new System.Windows.Forms.Button();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.lbPort = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbUrl
            // 
            this.tbUrl.Location = new System.Drawing.Point(65, 5);
            this.tbUrl.Name = "tbUrl";
            this.tbUrl.Size = new System.Drawing.Size(295, 20);
            this.tbUrl.TabIndex = 1;
            this.tbUrl.Text = "http://";
            this.tbUrl.TextChanged += new System.EventHandler(this.tbUrl_TextChanged);
            // 
            // lbUrl
            // 
            this.lbUrl.AutoSize = true;
            this.lbUrl.Location = new System.Drawing.Point(5, 9);
            this.lbUrl.Name = "lbUrl";
            this.lbUrl.Size = new System.Drawing.Size(38, 13);
            this.lbUrl.TabIndex = 0;
            this.lbUrl.Text = "Адрес";
            this.lbUrl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbProtocol
            // 
            this.lbProtocol.Location = new System.Drawing.Point(5, 34);
            this.lbProtocol.Name = "lbProtocol";
            this.lbProtocol.Size = new System.Drawing.Size(60, 18);
            this.lbProtocol.TabIndex = 0;
            this.lbProtocol.Text = "Протокол";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(247, 58);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(113, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbLog
            // 
            this.cbLog.AutoSize = true;
            this.cbLog.Location = new System.Drawing.Point(8, 92);
            this.cbLog.Name = "cbLog";
            this.cbLog.Size = new System.Drawing.Size(109, 17);
            this.cbLog.TabIndex = 4;
            this.cbLog.Text = "Показывать лог";
            this.cbLog.UseVisualStyleBackColor = true;
            // 
            // cmbProtocol
            // 
            this.cmbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProtocol.Location = new System.Drawing.Point(65, 31);
            this.cmbProtocol.Name = "cmbProtocol";
            this.cmbProtocol.Size = new System.Drawing.Size(295, 21);
            this.cmbProtocol.TabIndex = 5;
            this.cmbProtocol.SelectedIndexChanged += new System.EventHandler(this.cmbProtocol_IndexChanged);
            // 
            // btnSignInWithBrowser
            // 
            this.btnSignInWithBrowser.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSignInWithBrowser.Location = new System.Drawing.Point(116, 58);
            this.btnSignInWithBrowser.Name = "btnSignInWithBrowser";
            this.btnSignInWithBrowser.Size = new System.Drawing.Size(125, 25);
            this.btnSignInWithBrowser.TabIndex = 8;
            this.btnSignInWithBrowser.Text = "Войти через браузер";
            this.btnSignInWithBrowser.UseVisualStyleBackColor = true;
            this.btnSignInWithBrowser.Click += new System.EventHandler(this.btnSignInWithBrowser_Click);
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(65, 59);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(45, 20);
            this.tbPort.TabIndex = 9;
            this.tbPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPort_KeyPress);
            // 
            // lbPort
            // 
            this.lbPort.AutoSize = true;
            this.lbPort.Location = new System.Drawing.Point(5, 62);
            this.lbPort.Name = "lbPort";
            this.lbPort.Size = new System.Drawing.Size(32, 13);
            this.lbPort.TabIndex = 10;
            this.lbPort.Text = "Порт";
            // 
            // FormConnect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 121);
            this.Controls.Add(this.lbPort);
            this.Controls.Add(this.tbPort);
            this.Controls.Add(this.btnSignInWithBrowser);
            this.Controls.Add(this.cbLog);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lbUrl);
            this.Controls.Add(this.tbUrl);
            this.Controls.Add(this.cmbProtocol);
            this.Controls.Add(this.lbProtocol);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConnect";
            this.Text = "Подключение к службе";
            this.Load += new System.EventHandler(this.FormConnect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox tbUrl;
        private System.Windows.Forms.Label lbUrl;
        private System.Windows.Forms.Label lbProtocol;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cbLog;
        private System.Windows.Forms.ComboBox cmbProtocol;
        private System.Windows.Forms.Button btnSignInWithBrowser;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.Label lbPort;
    }
}
