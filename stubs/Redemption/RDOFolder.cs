// Stand-in for Outlook Redemption (RDO), which cannot be had here: folders and folder
// collections of the stand-in's stores. Written from what the program calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Redemption
{
    public class RDOFolder
    {
        internal readonly RDOStore Store;
        internal RDOFolder ParentFolder;
        internal readonly List<RDOMail> ItemList = new List<RDOMail>();
        internal readonly List<RDOMail> DeletedList = new List<RDOMail>();
        internal readonly List<RDOFolder> FolderList = new List<RDOFolder>();

        internal RDOFolder(RDOStore store, RDOFolder parent, string name, int defaultItemType)
        {
            Store = store;
            ParentFolder = parent;
            Name = name;
            DefaultItemType = defaultItemType;
        }

        public string Name { get; }

        // 0 mail, 1 appointment, 2 contact, 3 task, 4 journal, 5 note.
        public int DefaultItemType { get; }

        public RDOItems Items => new RDOItems(this);

        public RDOFolders Folders => new RDOFolders(this);

        // The items deleted softly from this folder (the dumpster).
        public RDODeletedItems DeletedItems => new RDODeletedItems(this);

        // Copies this folder with its items and subfolders under the destination folder.
        public RDOFolder CopyTo(RDOFolder destination)
        {
            if (destination == null) throw Err.Invalid("No destination folder given");
            for (RDOFolder f = destination; f != null; f = f.ParentFolder)
                if (f == this) throw Err.Invalid("A folder cannot be copied into itself");
            RDOFolder copy = destination.AddFolder(Name, DefaultItemType);
            CopyContents(this, copy);
            return copy;
        }

        private static void CopyContents(RDOFolder source, RDOFolder target)
        {
            foreach (RDOMail item in source.ItemList.ToArray()) item.CopyTo(target);
            foreach (RDOFolder sub in source.FolderList.ToArray())
                CopyContents(sub, target.AddFolder(sub.Name, sub.DefaultItemType));
        }

        // Deletes the folder with everything in it.
        public void Delete()
        {
            if (ParentFolder == null) throw Err.Invalid("The root folder of a store cannot be deleted");
            ParentFolder.FolderList.Remove(this);
            Store.Dirty = true;
        }

        internal RDOFolder AddFolder(string name, int defaultItemType)
        {
            if (string.IsNullOrEmpty(name)) throw Err.Invalid("A folder needs a name");
            if (FolderList.Exists(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw Err.Collision("A folder named \"" + name + "\" already exists in \"" + Name + "\"");
            RDOFolder folder = new RDOFolder2(Store, this, name, defaultItemType);
            FolderList.Add(folder);
            Store.Dirty = true;
            return folder;
        }
    }

    public class RDOFolder2 : RDOFolder
    {
        internal RDOFolder2(RDOStore store, RDOFolder parent, string name, int defaultItemType)
            : base(store, parent, name, defaultItemType) { }

        // \\<store name>\<folder>\<subfolder>; "%", "\" and "/" in folder names are written %25, %5C, %2F.
        public string FolderPath
        {
            get
            {
                if (ParentFolder == null) return "\\\\" + Store.Name;
                return ((RDOFolder2)ParentFolder).FolderPath + "\\" + Name.Replace("%", "%25").Replace("\\", "%5C").Replace("/", "%2F");
            }
        }

        internal static string Unescape(string name) => name.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
    }

    public class RDOFolders : IEnumerable
    {
        private readonly RDOFolder m_owner;

        internal RDOFolders(RDOFolder owner) { m_owner = owner; }

        public int Count => m_owner.FolderList.Count;

        public RDOFolder this[int index]
        {
            get
            {
                if (index < 1 || index > Count) throw Err.Invalid("Folder index " + index + " is out of range");
                return m_owner.FolderList[index - 1];
            }
        }

        // type: an rdoDefaultFolders value or its int; it gives the new folder's default item type.
        public RDOFolder Add(string name, object type)
        {
            int kind = type == null ? (int)rdoDefaultFolders.olFolderInbox : Convert.ToInt32(type);
            int itemType;
            switch ((rdoDefaultFolders)kind)
            {
                case rdoDefaultFolders.olFolderCalendar: itemType = 1; break;
                case rdoDefaultFolders.olFolderContacts: itemType = 2; break;
                case rdoDefaultFolders.olFolderTasks: itemType = 3; break;
                case rdoDefaultFolders.olFolderJournal: itemType = 4; break;
                case rdoDefaultFolders.olFolderNotes: itemType = 5; break;
                default: itemType = 0; break;
            }
            return m_owner.AddFolder(name, itemType);
        }

        public IEnumerator GetEnumerator() => m_owner.FolderList.ToArray().GetEnumerator();
    }

    public enum rdoDefaultFolders
    {
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13
    }

    // A search folder and the folders it searches. The program declares one but never opens one.
    public class RDOSearchFolder
    {
        internal RDOSearchFolder() { }

        public RDOSearchContainersList SearchContainers { get; } = new RDOSearchContainersList();
    }

    public class RDOSearchContainersList
    {
        internal readonly List<RDOFolder> Folders = new List<RDOFolder>();

        internal RDOSearchContainersList() { }

        public void Add(RDOFolder folder)
        {
            if (folder == null) throw Err.Invalid("No folder given");
            if (!Folders.Contains(folder)) Folders.Add(folder);
        }
    }
}
