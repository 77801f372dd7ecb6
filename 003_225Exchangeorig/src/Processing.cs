using System;
using System.Drawing;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;

namespace PrinoVex.ExportMigration
{
    /// <summary>
    /// Small window shown while a long task runs; closes itself once ObjectHolder.obj_isCopyDone is set.
    /// </summary>
    public class Processing : Form
    {
        private Label lblMessage;
        private Timer tmrCheckDone;

        public Processing()
        {
            InitializeComponent();
            // The message is read once, when the window is created.
            lblMessage.Text = ObjectHolder.obj_ProcessingTextMsg;
        }

        private void tmrCheckDone_Tick(object sender, EventArgs e)
        {
            // Under Mono, Close() is ignored while a message box of another thread is open (an
            // ADReader alert): the timer keeps checking until the window has really closed.
            if (ObjectHolder.obj_isCopyDone)
            {
                this.Close();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The timer is stopped so that no further Tick calls Close on a closed form.
            tmrCheckDone.Stop();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// The timer starts with the form and polls every 200 ms. There is no control box, so only
        /// the flag closes the window.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.tmrCheckDone = new Timer();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tmrCheckDone
            // 
            this.tmrCheckDone.Enabled = true;
            this.tmrCheckDone.Interval = 200;
            this.tmrCheckDone.Tick += new EventHandler(this.tmrCheckDone_Tick);
            // 
            // Processing
            // 
            this.ClientSize = new Size(320, 70);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Processing";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = MessageClass.strAppTitle;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
