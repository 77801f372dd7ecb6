namespace PrinoVex.ExportImportMigration
{
    partial class ImportToMailBoxUsrCntrl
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgViewForPSTColl = new System.Windows.Forms.DataGridView();
            this.colPSTPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMailBoxName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnAddPST = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.lnklblBack = new System.Windows.Forms.LinkLabel();
            this.openPstFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.PSTFolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.btnCreateUser = new System.Windows.Forms.Button();
            this.pnlImportToExchSteps = new System.Windows.Forms.Panel();
            this.btn_Import = new System.Windows.Forms.Button();
            this.btn_prev = new System.Windows.Forms.Button();
            this.chk_RmvDuplcate = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Previous = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewForPSTColl)).BeginInit();
            this.pnlImportToExchSteps.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgViewForPSTColl
            // 
            this.dgViewForPSTColl.AllowDrop = true;
            this.dgViewForPSTColl.AllowUserToAddRows = false;
            this.dgViewForPSTColl.AllowUserToResizeRows = false;
            this.dgViewForPSTColl.BackgroundColor = System.Drawing.Color.White;
            this.dgViewForPSTColl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewForPSTColl.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPSTPath,
            this.colMailBoxName});
            this.dgViewForPSTColl.Location = new System.Drawing.Point(0, 3);
            this.dgViewForPSTColl.Margin = new System.Windows.Forms.Padding(0);
            this.dgViewForPSTColl.MultiSelect = false;
            this.dgViewForPSTColl.Name = "dgViewForPSTColl";
            this.dgViewForPSTColl.RowHeadersVisible = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgViewForPSTColl.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgViewForPSTColl.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgViewForPSTColl.Size = new System.Drawing.Size(653, 369);
            this.dgViewForPSTColl.TabIndex = 4;
            this.dgViewForPSTColl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgViewForPSTColl_MouseMove);
            this.dgViewForPSTColl.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewForPSTColl_CellEndEdit);
            this.dgViewForPSTColl.DragEnter += dgViewForPSTColl_DragEnter;
            this.dgViewForPSTColl.DragDrop += dgViewForPSTColl_DragDrop; 
            this.dgViewForPSTColl.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewForPSTColl_CellContentClick);
            // 
            // colPSTPath
            // 
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colPSTPath.DefaultCellStyle = dataGridViewCellStyle2;
            this.colPSTPath.HeaderText = "PST Name";
            this.colPSTPath.Name = "colPSTPath";
            this.colPSTPath.ReadOnly = true;
            this.colPSTPath.Width = 450;
            // 
            // colMailBoxName
            // 
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colMailBoxName.DefaultCellStyle = dataGridViewCellStyle3;
            this.colMailBoxName.HeaderText = "Mail Nick Name";
            this.colMailBoxName.Name = "colMailBoxName";
            this.colMailBoxName.Width = 200;
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.Color.White;
            this.btnRemove.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemove.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnRemove.Location = new System.Drawing.Point(663, 96);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(116, 36);
            this.btnRemove.TabIndex = 11;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.BackColor = System.Drawing.Color.White;
            this.btnAddFolder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddFolder.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnAddFolder.Location = new System.Drawing.Point(664, 50);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(116, 36);
            this.btnAddFolder.TabIndex = 10;
            this.btnAddFolder.Text = "Add Folder";
            this.btnAddFolder.UseVisualStyleBackColor = false;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnAddPST
            // 
            this.btnAddPST.BackColor = System.Drawing.Color.White;
            this.btnAddPST.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddPST.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnAddPST.Location = new System.Drawing.Point(664, 6);
            this.btnAddPST.Name = "btnAddPST";
            this.btnAddPST.Size = new System.Drawing.Size(116, 36);
            this.btnAddPST.TabIndex = 9;
            this.btnAddPST.Text = "Add File(s)";
            this.btnAddPST.UseVisualStyleBackColor = false;
            this.btnAddPST.Click += new System.EventHandler(this.btnAddPST_Click);
            // 
            // btnImport
            // 
            this.btnImport.BackColor = System.Drawing.Color.White;
            this.btnImport.Enabled = false;
            this.btnImport.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImport.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnImport.Location = new System.Drawing.Point(664, 250);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(116, 27);
            this.btnImport.TabIndex = 8;
            this.btnImport.Text = "Import >>";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Visible = false;
            // 
            // lnklblBack
            // 
            this.lnklblBack.AutoSize = true;
            this.lnklblBack.Location = new System.Drawing.Point(744, 139);
            this.lnklblBack.Name = "lnklblBack";
            this.lnklblBack.Size = new System.Drawing.Size(35, 13);
            this.lnklblBack.TabIndex = 12;
            this.lnklblBack.TabStop = true;
            this.lnklblBack.Text = "Back";
            this.lnklblBack.Click += new System.EventHandler(this.lnklblBack_Click);
            // 
            // openPstFileDialog
            // 
            this.openPstFileDialog.FileName = "Select PST file(s)";
            this.openPstFileDialog.Multiselect = true;
            // 
            // btnCreateUser
            // 
            this.btnCreateUser.Location = new System.Drawing.Point(664, 217);
            this.btnCreateUser.Name = "btnCreateUser";
            this.btnCreateUser.Size = new System.Drawing.Size(116, 27);
            this.btnCreateUser.TabIndex = 13;
            this.btnCreateUser.Text = "Create ";
            this.btnCreateUser.UseVisualStyleBackColor = true;
            this.btnCreateUser.Visible = false;
            this.btnCreateUser.Click += new System.EventHandler(this.btnCreateUser_Click);
            // 
            // pnlImportToExchSteps
            // 
            this.pnlImportToExchSteps.BackColor = System.Drawing.Color.LightGray;
            this.pnlImportToExchSteps.BackgroundImage = global::PrinoVex.ExportMigration.Properties.Resources.back3;
            this.pnlImportToExchSteps.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlImportToExchSteps.Controls.Add(this.btn_Previous);
            this.pnlImportToExchSteps.Controls.Add(this.btn_Import);
            this.pnlImportToExchSteps.Location = new System.Drawing.Point(0, 431);
            this.pnlImportToExchSteps.Name = "pnlImportToExchSteps";
            this.pnlImportToExchSteps.Size = new System.Drawing.Size(796, 48);
            this.pnlImportToExchSteps.TabIndex = 14;
            // 
            // btn_Import
            // 
            this.btn_Import.BackColor = System.Drawing.Color.White;
            this.btn_Import.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Import.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_Import.Location = new System.Drawing.Point(670, 7);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(116, 36);
            this.btn_Import.TabIndex = 17;
            this.btn_Import.Text = "Import >>";
            this.btn_Import.UseVisualStyleBackColor = false;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // btn_prev
            // 
            this.btn_prev.BackColor = System.Drawing.Color.White;
            this.btn_prev.Enabled = false;
            this.btn_prev.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_prev.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_prev.Location = new System.Drawing.Point(663, 283);
            this.btn_prev.Name = "btn_prev";
            this.btn_prev.Size = new System.Drawing.Size(116, 27);
            this.btn_prev.TabIndex = 15;
            this.btn_prev.Text = "<< Previous";
            this.btn_prev.UseVisualStyleBackColor = false;
            this.btn_prev.Visible = false;
            // 
            // chk_RmvDuplcate
            // 
            this.chk_RmvDuplcate.AutoSize = true;
            this.chk_RmvDuplcate.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_RmvDuplcate.ForeColor = System.Drawing.Color.MidnightBlue;
            this.chk_RmvDuplcate.Location = new System.Drawing.Point(5, 392);
            this.chk_RmvDuplcate.Name = "chk_RmvDuplcate";
            this.chk_RmvDuplcate.Size = new System.Drawing.Size(174, 17);
            this.chk_RmvDuplcate.TabIndex = 16;
            this.chk_RmvDuplcate.Text = "Remove Duplicates      ";
            this.chk_RmvDuplcate.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(157, 392);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(416, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "( Remove duplicates from Mails, Journals, Contacts, Calendars, Tasks )";
            // 
            // btn_Previous
            // 
            this.btn_Previous.BackColor = System.Drawing.Color.White;
            this.btn_Previous.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Previous.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_Previous.Location = new System.Drawing.Point(546, 7);
            this.btn_Previous.Name = "btn_Previous";
            this.btn_Previous.Size = new System.Drawing.Size(116, 36);
            this.btn_Previous.TabIndex = 18;
            this.btn_Previous.Text = "<< Previous";
            this.btn_Previous.UseVisualStyleBackColor = false;
            this.btn_Previous.Click += new System.EventHandler(this.btn_Previous_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.White;
            this.btnSearch.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnSearch.Location = new System.Drawing.Point(664, 143);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(116, 36);
            this.btnSearch.TabIndex = 18;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Visible = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // ImportToMailBoxUsrCntrl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::PrinoVex.ExportMigration.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chk_RmvDuplcate);
            this.Controls.Add(this.btn_prev);
            this.Controls.Add(this.pnlImportToExchSteps);
            this.Controls.Add(this.btnCreateUser);
            this.Controls.Add(this.lnklblBack);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddFolder);
            this.Controls.Add(this.btnAddPST);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.dgViewForPSTColl);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ImportToMailBoxUsrCntrl";
            this.Size = new System.Drawing.Size(791, 485);
            this.Load += new System.EventHandler(this.ImportToMailBoxUsrCntrl_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ImportToMailBoxUsrCntrl_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ImportToMailBoxUsrCntrl_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.dgViewForPSTColl)).EndInit();
            this.pnlImportToExchSteps.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.DataGridView dgViewForPSTColl;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnAddPST;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.LinkLabel lnklblBack;
        private System.Windows.Forms.OpenFileDialog openPstFileDialog;
        private System.Windows.Forms.FolderBrowserDialog PSTFolderBrowserDlg;
        private System.Windows.Forms.Button btnCreateUser;
        private System.Windows.Forms.Panel pnlImportToExchSteps;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPSTPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMailBoxName;
        private System.Windows.Forms.Button btn_prev;
        private System.Windows.Forms.CheckBox chk_RmvDuplcate;
        public System.Windows.Forms.Button btn_Previous;
        public System.Windows.Forms.Button btn_Import;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSearch;
    }
}
