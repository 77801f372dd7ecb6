/*
 * Builds one window by hand to exercise UIFramework and SysButton. It shows the App.config value
 * of Greeting, the image counts of the two shared image lists, a details-view XPListView drawing
 * its icons from EmailImages across two groups, and a button that closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrinoVex.UIFramework;
using SysFramework.Tools.SysButton;

namespace UIFrameworkExample
{
    /// <summary>
    /// The UIFramework and SysButton calls in one window: a setting read from App.config,
    /// the image lists, a grouped XPListView and a SysButton.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // This is called before any control is created, so all of them draw with visual
            // styles.
            Application.EnableVisualStyles();
            Form frm = new Form();
            frm.Text = "UIFramework example";
            frm.ClientSize = new Size(420, 300);

            Label lblSetting = new Label();
            lblSetting.SetBounds(10, 10, 400, 20);
            lblSetting.Text = "Greeting = " + Settings.GetSettingValue("Greeting");

            Label lblImages = new Label();
            lblImages.SetBounds(10, 35, 400, 20);
            lblImages.Text = "TreeImages: " + Images.TreeImages.Images.Count
                + ", EmailImages: " + Images.EmailImages.Images.Count;

            XPListView lstView = new XPListView();
            lstView.SetBounds(10, 60, 400, 190);
            lstView.View = View.Details;
            lstView.Columns.Add("Name", 200);
            // In Details view the list draws item icons from SmallImageList. The EmailImageIndex
            // values are cast to int to index into that list.
            lstView.SmallImageList = Images.EmailImages;
            lstView.Groups.Add("mail", "Mail folders");
            lstView.Groups.Add("other", "Other folders");
            lstView.Items.Add("Inbox", (int)Images.EmailImageIndex.Inbox, 0);
            lstView.Items.Add("Sent Items", (int)Images.EmailImageIndex.SentItems, 0);
            lstView.Items.Add("Contacts", (int)Images.EmailImageIndex.Contacts, 1);
            lstView.Items.Add("Tasks", (int)Images.EmailImageIndex.Tasks, 1);

            SysButton btnClose = new SysButton();
            // With x 335 and width 75 the button ends at 410, inside the 420-pixel client width.
            // Its bottom at 260 + 28 = 288 stays inside the 300-pixel height.
            btnClose.SetBounds(335, 260, 75, 28);
            btnClose.Text = "Close";
            // The delegate captures frm, so Close ends this form, and with it Application.Run and
            // Main.
            btnClose.Click += delegate { frm.Close(); };

            frm.Controls.AddRange(new Control[] { lblSetting, lblImages, lstView, btnClose });
            Application.Run(frm);
        }
    }
}
