/*
 * Holds application-wide image lists that the static constructor fills once from this class's
 * embedded resources. It decodes each serialized image stream and then names every image by its
 * position. The nested enums give integer indices into these lists, so an index is only correct
 * while the key name order in the constructor matches the image order in the stored stream.
 */
namespace PrinoVex.UIFramework
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public static class Images
    {
        public static ImageList MenuImages;
        public static ImageList TreeImages;
        public static ImageList EmailImages;
        public static ImageList OtherImages;

        static Images()
        {
            MenuImages = new ImageList();
            TreeImages = new ImageList();
            EmailImages = new ImageList();
            OtherImages = new ImageList();

            // Resources are looked up by the Images type, so each stream name passed below must be
            // a resource of this class.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Images));

            LoadImageList(MenuImages, resources, "MenuImages.ImageStream",
                "about.gif", "buy.gif", "close.gif", "exit.gif", "help.gif",
                "help-content.gif", "home.gif", "home1.gif", "open.gif", "save.gif",
                "save-eml.gif", "save-file.gif", "save-file1.gif", "save-msg.gif",
                "save-pst.gif", "support.gif", "prerequisite.gif", "visit-home-1.gif");

            LoadImageList(TreeImages, resources, "TreeImages.ImageStream",
                "exchange-server.gif", "harddisk-partition1.gif", "machine.gif",
                "machine1.gif", "mailbox.gif", "mail-store.gif", "Calendars.ico",
                "contact.ico", "DeletedItems.ico", "Drafts.ico", "Inbox.ico",
                "Notes.ico", "Outbox.ico", "SentItems.ico", "Tasks.ico",
                "folder-close.gif", "junk-mail1.gif", "journal1.gif");

            LoadImageList(EmailImages, resources, "EmailImages.ImageStream",
                "Calendars.ico", "contact.ico", "DeletedItems.ico", "Drafts.ico",
                "Inbox.ico", "Notes.ico", "Outbox.ico", "SentItems.ico",
                "Tasks.ico", "folder-close.gif");
        }

        /// <summary>
        /// Replaces the list's contents with the images decoded from the named stream, then gives
        /// image i the key keyNames[i]; the names only label images, so a wrong order mislabels
        /// them without any error.
        /// </summary>
        private static void LoadImageList(ImageList imageList, ComponentResourceManager resources, string streamName, params string[] keyNames)
        {
            imageList.ImageStream = (ImageListStreamer)resources.GetObject(streamName);
            imageList.TransparentColor = Color.Transparent;
            for (int i = 0; i < keyNames.Length; i++)
            {
                imageList.Images.SetKeyName(i, keyNames[i]);
            }
        }

        /// <summary>
        /// Each value is the image's position in the MenuImages key list, e.g. Open = 8 because
        /// open.gif is the ninth name; positions 7 (home1.gif) and 12 (save-file1.gif) have no
        /// member.
        /// </summary>
        public enum MenuImageIndex
        {
            About = 0,
            Buy = 1,
            Close = 2,
            Exit = 3,
            Help = 4,
            HelpContents = 5,
            Home = 6,
            Open = 8,
            Save = 9,
            SaveEML = 10,
            SaveFile = 11,
            SaveMsg = 13,
            SavePST = 14,
            Support = 15,
            PreRequisite = 16,
            VisitWebsite = 17,
        }
        /// <summary>
        /// Positions in the TreeImages list; position 3 (machine1.gif) has no member, so Mailbox
        /// jumps to 4.
        /// </summary>
        public enum TreeImageIndex
        {
            ExchangeServer = 0,
            HarddiskPartition = 1,
            Machine = 2,
            Mailbox = 4,
            MailStore = 5,
            Calendars = 6,
            Contacts = 7,
            DeletedItems = 8,
            Drafts = 9,
            Inbox = 10,
            Notes = 11,
            Outbox = 12,
            SentItems = 13,
            Tasks = 14,
            Folder = 15,
            JunkMail = 16,
            Journal = 17,
        }
        /// <summary>
        /// Positions in EmailImages, which lists the same folder icons as TreeImages but starting
        /// at 0, so Inbox is 4 here and 10 in TreeImageIndex.
        /// </summary>
        public enum EmailImageIndex
        {
            Calendars = 0,
            Contacts = 1,
            DeletedItems = 2,
            Drafts = 3,
            Inbox = 4,
            Notes = 5,
            Outbox = 6,
            SentItems = 7,
            Tasks = 8,
            Folder = 9,
        }
        public enum OtherImagesIndex
        {
            HardDisk = 0,
            PenDrive= 1,
        }
    }
}
