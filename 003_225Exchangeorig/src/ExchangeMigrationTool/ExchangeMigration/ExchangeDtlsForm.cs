/*
 * Dialog that collects the Active Directory and Exchange details for an import. It pre-fills them
 * from a file a previous import left in the program folder, except for the password, which is
 * never pre-filled. On OK it trims the entries, insists on the required ones and passes them to
 * CheckExchangeValidation.connectToExchange, whose result code is turned into a message. Only the
 * "NO_ERROR" result copies the home MDB, MTA and server values from the checker, sets
 * m_bIsSuccessful and closes the dialog. The caller reads the public fields after the dialog
 * closes. Cancel closes it with m_bIsSuccessful false.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using log4net;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Asks for the Exchange details of the import and checks them against the directory.
    /// </summary>
    public class ExchangeDtlsForm : Form
    {
        #region public variables
        /// <summary>
        /// Filled from the text boxes on OK; the caller should read these only when m_bIsSuccessful
        /// is true.
        /// </summary>
        public string m_strServerName;
        public string m_strDomainName;
        public string m_strMailStoreName;
        public string m_strUserName;
        public string m_strPwd;
        public string m_strOUPath;
        public string m_strSysMailboxPath;
        public string m_strExchServerName;
        /// <summary>
        /// Set only on a "NO_ERROR" result, from the values found by the validation.
        /// </summary>
        public string m_strHomeMDBPath;
        public string m_strHomeMTAPath;
        public string m_strExchHomeServerName;
        /// <summary>
        /// Stays false unless validation succeeded, so closing by any other path reports failure.
        /// </summary>
        public bool m_bIsSuccessful;
        #endregion

        private string strSrzFilename = " PrinoVexImportSerialization.txt ";
        internal TextBox txtServerName, txtDomainName, txtExchServerName, txtMailStoreName, txtUserName, txtPassword, txtSysMailboxPath, txtOUPath;
        internal Button btnOK, btnCancel;
        public static ILog m_objLogFile = LogManager.GetLogger("ExchangeDtlsForm class");

        public ExchangeDtlsForm()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it writes into the text boxes created
            // there.
            readSerialization();
        }

        private void InitializeComponent()
        {
            this.Text = MessageClass.strAppTitle;
            this.Font = new Font("Verdana", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(420, 330);
            Label lblHeader = new Label();
            lblHeader.BackgroundImage = global::PrinoVex.ExportMigration.Properties.Resources.sectionheader;
            lblHeader.BackColor = Color.MidnightBlue;
            lblHeader.ForeColor = Color.White;
            lblHeader.Font = new Font("Verdana", 8.25F, FontStyle.Bold);
            lblHeader.Text = "Exchange Server Details";
            lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            lblHeader.SetBounds(0, 0, 420, 28);
            this.Controls.Add(lblHeader);
            txtServerName = addField("AD Server Name :", 0, "");
            txtDomainName = addField("Domain Name :", 1, "");
            txtExchServerName = addField("Exchange Server Name :", 2, "");
            txtMailStoreName = addField("Mail Store Name :", 3, "");
            txtUserName = addField("User Name :", 4, "");
            txtPassword = addField("Password :", 5, "");
            txtPassword.PasswordChar = '*';
            txtSysMailboxPath = addField("System Mailbox Folder :", 6, "Users");
            txtOUPath = addField("OU for new users :", 7, "CN=Users");
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.SetBounds(222, 290, 90, 28);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(318, 290, 90, 28);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// Lays out one label and text box pair per row, 30 pixels apart; row 3, for example, puts
        /// the label at y 132 and the box at y 130. The box is returned so the caller can keep a
        /// reference to it.
        /// </summary>
        private TextBox addField(string p_strLabel, int p_iRow, string p_strValue)
        {
            Label lbl = new Label();
            lbl.Text = p_strLabel;
            lbl.ForeColor = Color.MidnightBlue;
            lbl.SetBounds(12, 42 + p_iRow * 30, 170, 20);
            TextBox txt = new TextBox();
            txt.Text = p_strValue;
            txt.SetBounds(188, 40 + p_iRow * 30, 220, 20);
            this.Controls.Add(lbl);
            this.Controls.Add(txt);
            return txt;
        }

        /// <summary>
        /// Fills the fields from the details of the last import, when there are any.
        /// </summary>
        private void readSerialization()
        {
            // Any failure, such as an unreadable file or a different stored type, is only logged,
            // and the fields keep their defaults.
            try
            {
                string strSrzFilename = Application.StartupPath + "\\" + this.strSrzFilename;
                // With no saved file the defaults stay, for example "Users" and "CN=Users" for the
                // last two fields.
                if (!File.Exists(strSrzFilename))
                {
                    return;
                }
                SerializationImport objSrz;
                using (FileStream fs = new FileStream(strSrzFilename, FileMode.Open, FileAccess.Read))
                {
                    // The file is closed before the fields are filled, so it is not held open
                    // while the dialog is shown.
                    objSrz = (SerializationImport)new BinaryFormatter().Deserialize(fs);
                }
                txtServerName.Text = objSrz.StrSrzServerName;
                txtDomainName.Text = objSrz.StrSrzDomainName;
                txtUserName.Text = objSrz.StrSrzUserName;
                txtMailStoreName.Text = objSrz.StrSrzMailStorename;
                txtSysMailboxPath.Text = objSrz.StrSrzSystmMailbxFldrPath;
                txtOUPath.Text = objSrz.StrSrzUserOUPath;
                txtExchServerName.Text = objSrz.StrSrzExchServerName;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExchangeDtlsForm class readSerialization() : " + ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                m_strServerName = txtServerName.Text.Trim();
                m_strDomainName = txtDomainName.Text.Trim();
                m_strExchServerName = txtExchServerName.Text.Trim();
                m_strMailStoreName = txtMailStoreName.Text.Trim();
                m_strUserName = txtUserName.Text.Trim();
                // The password is not trimmed, because leading or trailing spaces may belong to
                // it.
                m_strPwd = txtPassword.Text;
                m_strSysMailboxPath = txtSysMailboxPath.Text.Trim();
                m_strOUPath = txtOUPath.Text.Trim();
                // Because the values are trimmed, an entry of only spaces counts as missing. The
                // Exchange server name and system mailbox folder are allowed to be empty.
                if (m_strServerName == "" || m_strDomainName == "" || m_strMailStoreName == "" || m_strUserName == "" || m_strOUPath == "")
                {
                    MessageBox.Show("Please enter all the Exchange Server details.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Stored for the rest of the program before validation runs, so it is set even
                // when validation then fails.
                MessageClass.strExchServerName = m_strExchServerName;
                // The check blocks the UI thread, so a wait cursor is shown; if it throws, the
                // catch below restores the cursor.
                this.Cursor = Cursors.WaitCursor;
                CheckExchangeValidation objCheck = new CheckExchangeValidation();
                string strResult = objCheck.connectToExchange(m_strServerName, m_strDomainName, m_strMailStoreName,
                    m_strUserName, m_strPwd, m_strSysMailboxPath);
                this.Cursor = Cursors.Default;
                m_objLogFile.Info("ExchangeDtlsForm class btnOK_Click() : " + strResult);
                // The checker reports its outcome as a string code; any code not listed here gets
                // the generic connection message.
                switch (strResult)
                {
                    case "NO_ERROR":
                        m_strHomeMDBPath = objCheck.m_strHomeMDBPath;
                        m_strHomeMTAPath = objCheck.m_strHomeMTAPath;
                        m_strExchHomeServerName = objCheck.m_strExchHomeServerName;
                        m_bIsSuccessful = true;
                        // Only success closes the dialog; every error case leaves it open so the
                        // details can be corrected.
                        this.Close();
                        return;
                    case "SERVER_NAME_NOT_FOUND":
                        MessageBox.Show("Server \"" + m_strServerName + "\" not found. Please check the server name.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case "LOG_ON_FAILURE":
                        MessageBox.Show("Logon failure: unknown user name or bad password.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case "DOMAIN_NAME_INVALID":
                        MessageBox.Show("Domain \"" + m_strDomainName + "\" is not valid. Please check the domain name.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case "MAILSTORE_NAME_NOT_FOUND":
                        MessageBox.Show("Mail store \"" + m_strMailStoreName + "\" not found. Please check the mail store name.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case "RESULT_COLL_FAILURE":
                        MessageBox.Show("Unable to read the users of the Active Directory.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    default:
                        MessageBox.Show("Unable to connect to the Exchange Server. Please check the details.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                }
            }
            catch (Exception ex)
            {
                // On an exception the dialog stays open and nothing is shown to the user; the
                // error appears only in the log.
                this.Cursor = Cursors.Default;
                m_objLogFile.Error("ExchangeDtlsForm class btnOK_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_bIsSuccessful = false;
            this.Close();
        }
    }
}
