// Stand-in for Outlook Redemption (RDO), which cannot be had here: items (mails and their kinds),
// item collections and attachments of the stand-in's stores. Written from what the program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Redemption
{
    public enum rdoDeleteFlags { dfSoftDelete, dfHardDelete }

    public enum rdoSaveAsType { olMSG }

    public class RDOMail
    {
        // The message class of a new item of each default item type (0 mail ... 5 note).
        internal static readonly string[] ClassOfItemType =
            { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.Task", "IPM.Activity", "IPM.StickyNote" };

        internal RDOFolder Folder;
        internal bool InDumpster;
        private bool m_gone;
        internal string Class;
        internal readonly Dictionary<string, string> Props = new Dictionary<string, string>();
        internal readonly List<string> AttachmentNames = new List<string>();

        internal RDOMail() { }

        // An item of the kind its message class names.
        internal static RDOMail Create(string messageClass, RDOFolder folder)
        {
            string c = (messageClass ?? "").ToUpperInvariant();
            RDOMail item;
            if (c.StartsWith("IPM.CONTACT") || c.StartsWith("IPM.DISTLIST")) item = new RDOContactItem();
            else if (c.StartsWith("IPM.APPOINTMENT") || c.StartsWith("IPM.SCHEDULE")) item = new RDOAppointmentItem();
            else if (c.StartsWith("IPM.TASK")) item = new RDOTaskItem();
            else if (c.StartsWith("IPM.ACTIVITY")) item = new RDOJournalItem();
            else if (c.StartsWith("IPM.STICKYNOTE")) item = new RDONoteItem();
            else item = new RDOMail();
            item.Class = string.IsNullOrEmpty(messageClass) ? "IPM.Note" : messageClass;
            item.Folder = folder;
            return item;
        }

        internal string Get(string name) => Props.TryGetValue(name, out string value) ? value : "";

        internal DateTime GetDate(string name) =>
            DateTime.TryParse(Get(name), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : default(DateTime);

        public string MessageClass => Class;
        public string Subject => Get("Subject");
        public string Body => Get("Body");
        public string To => Get("To");
        public string CC => Get("CC");
        public string SenderEmailAddress => Get("SenderEmailAddress");
        public string Categories => Get("Categories");
        public DateTime ReceivedTime => GetDate("ReceivedTime");

        public bool Sent
        {
            get => Get("Sent") == "true";
            set => Props["Sent"] = value ? "true" : "false";
        }

        // The folder that holds the item.
        public RDOFolder Parent => Folder;

        public RDOAttachments Attachments => new RDOAttachments(this);

        // destination: a folder (a saved copy of this item goes into it) or an item (this item's
        // properties are copied into it; that item is saved by its own Save).
        public RDOMail CopyTo(object destination)
        {
            if (destination is RDOFolder folder)
            {
                RDOMail copy = Create(Class, folder);
                CopyProperties(this, copy);
                folder.ItemList.Add(copy);
                folder.Store.Dirty = true;
                return copy;
            }
            if (destination is RDOMail item)
            {
                item.Class = Class;
                CopyProperties(this, item);
                return item;
            }
            throw Err.Invalid("An item can be copied to a folder or an item only");
        }

        internal static void CopyProperties(RDOMail from, RDOMail to)
        {
            if (from == to) return;
            to.Props.Clear();
            foreach (var p in from.Props) to.Props[p.Key] = p.Value;
            to.AttachmentNames.Clear();
            to.AttachmentNames.AddRange(from.AttachmentNames);
        }

        // Puts a new item into its folder; the store file is written when the store is saved.
        public void Save()
        {
            if (m_gone) throw Err.NotFound("The item was deleted; it");
            if (!InDumpster && !Folder.ItemList.Contains(this)) Folder.ItemList.Add(this);
            Folder.Store.Dirty = true;
        }

        // A soft delete moves the item to its folder's deleted items; a hard delete, or deleting an
        // item that is there already, removes it for good.
        public void Delete(rdoDeleteFlags flags)
        {
            if (m_gone) throw Err.NotFound("The item was deleted; it");
            if (InDumpster)
            {
                Folder.DeletedList.Remove(this);
                m_gone = true;
            }
            else if (Folder.ItemList.Remove(this) && flags == rdoDeleteFlags.dfSoftDelete)
            {
                InDumpster = true;
                Folder.DeletedList.Add(this);
            }
            else
            {
                m_gone = true;
            }
            Folder.Store.Dirty = true;
        }

        // Writes the item to a file, in the stand-in's item format (an <Item> element).
        public void SaveAs(string path, rdoSaveAsType type)
        {
            StoreFile.SaveItem(this, path);
        }

        // Reads an item file written by SaveAs into this item, replacing its properties.
        public void Import(string path, rdoSaveAsType type)
        {
            StoreFile.LoadItem(path, this);
        }
    }

    public class RDOContactItem : RDOMail
    {
        internal RDOContactItem() { }
        public string FullName => Get("FullName");
        public string FileAs => Get("FileAs");
        public string Email1Address => Get("Email1Address");
    }

    public class RDOAppointmentItem : RDOMail
    {
        internal RDOAppointmentItem() { }
        public string Location => Get("Location");
        public DateTime Start => GetDate("Start");
    }

    public class RDOTaskItem : RDOMail
    {
        internal RDOTaskItem() { }
        public string Owner => Get("Owner");
        public DateTime StartDate => GetDate("StartDate");
    }

    public class RDOJournalItem : RDOMail
    {
        internal RDOJournalItem() { }
        public string Type => Get("Type");
        public DateTime Start => GetDate("Start");
    }

    public class RDONoteItem : RDOMail
    {
        internal RDONoteItem() { }
    }

    public class RDOAttachments
    {
        private readonly RDOMail m_item;

        internal RDOAttachments(RDOMail item) { m_item = item; }

        public int Count => m_item.AttachmentNames.Count;

        public RDOAttachment this[int index]
        {
            get
            {
                if (index < 1 || index > Count) throw Err.Invalid("Attachment index " + index + " is out of range");
                return new RDOAttachment(m_item.AttachmentNames[index - 1]);
            }
        }
    }

    public class RDOAttachment
    {
        internal RDOAttachment(string fileName) { FileName = fileName; }

        public string FileName { get; }
    }

    public class RDOItems : IEnumerable
    {
        private readonly RDOFolder m_folder;

        internal RDOItems(RDOFolder folder) { m_folder = folder; }

        public int Count => m_folder.ItemList.Count;

        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public RDOMail this[int index] => Item(index);

        public RDOMail Item(int index)
        {
            if (index < 1 || index > Count) throw Err.Invalid("Item index " + index + " is out of range");
            return m_folder.ItemList[index - 1];
        }

        // type: a default item type (0 mail ... 5 note) or a message class. The new item is in the
        // folder once it is saved.
        public RDOMail Add(object type)
        {
            string messageClass = type as string;
            if (messageClass == null)
            {
                int itemType = type == null ? m_folder.DefaultItemType : Convert.ToInt32(type);
                if (itemType < 0 || itemType >= RDOMail.ClassOfItemType.Length) throw Err.Invalid("Unknown item type " + itemType);
                messageClass = RDOMail.ClassOfItemType[itemType];
            }
            return RDOMail.Create(messageClass, m_folder);
        }

        public IEnumerator GetEnumerator() => m_folder.ItemList.ToArray().GetEnumerator();
    }

    public class RDODeletedItems : IEnumerable
    {
        private readonly RDOFolder m_folder;

        internal RDODeletedItems(RDOFolder folder) { m_folder = folder; }

        public int Count => m_folder.DeletedList.Count;

        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public RDOMail this[int index] => Item(index);

        public RDOMail Item(int index)
        {
            if (index < 1 || index > Count) throw Err.Invalid("Deleted item index " + index + " is out of range");
            return m_folder.DeletedList[index - 1];
        }

        public IEnumerator GetEnumerator() => m_folder.DeletedList.ToArray().GetEnumerator();
    }
}
