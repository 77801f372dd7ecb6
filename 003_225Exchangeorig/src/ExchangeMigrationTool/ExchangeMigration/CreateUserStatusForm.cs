/*
 * Builds a fixed-size, centred dialog holding one read-only grid with a text column for mailbox
 * names and an image column for status. The form adds no rows itself: callers reach the grid
 * through the public field dgviewCreateUser to add and update rows while users are created.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Shows the mailbox users while they are created in Active Directory.
    /// </summary>
    public class CreateUserStatusForm : Form
    {
        public DataGridView dgviewCreateUser;

        public CreateUserStatusForm()
        {
            this.Text = MessageClass.strAppTitle + " - Creating users in Active Directory";
            this.Font = new Font("Verdana", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 220);
            dgviewCreateUser = new DataGridView();
            dgviewCreateUser.Dock = DockStyle.Fill;
            dgviewCreateUser.AllowUserToAddRows = false;
            dgviewCreateUser.ReadOnly = true;
            dgviewCreateUser.RowHeadersVisible = false;
            dgviewCreateUser.BackgroundColor = Color.White;
            DataGridViewTextBoxColumn colMailbox = new DataGridViewTextBoxColumn();
            colMailbox.HeaderText = "Mailbox Name";
            colMailbox.Width = 250;
            DataGridViewImageColumn colStatus = new DataGridViewImageColumn();
            colStatus.HeaderText = "Status";
            colStatus.Width = 90;
            // The order of this array sets the cell indexes: index 0 is the mailbox name and index
            // 1 the status image. A row added as a list of values must give them in that order.
            dgviewCreateUser.Columns.AddRange(new DataGridViewColumn[] { colMailbox, colStatus });
            this.Controls.Add(dgviewCreateUser);
        }
    }
}
