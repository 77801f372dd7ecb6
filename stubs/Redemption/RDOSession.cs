// Stand-in for Outlook Redemption (RDO), which cannot be had here: sessions, stores and the
// Exchange server. Written from what the program calls; it keeps PST stores and Exchange mailboxes
// as XML files (StoreFile.cs). The Exchange server is the folder named by the environment
// variable REDEMPTION_EXCHANGE_DIR: one subfolder per server, one <alias>.xml per mailbox, and
// optionally "Public Folders.xml" for the server's public folders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Redemption
{
    public enum TxStoreKind { skPrimaryStore, skPstUnicode, skPublicFolders }

    public enum rdoStoreType { olStoreUnicode = 2 }

    public class RDOExchangeConnectionProperties
    {
        public bool UseROH { get; set; }
    }

    public class RDOSession
    {
        internal readonly List<RDOStore> OpenStores = new List<RDOStore>();
        private string m_serverDir; // the Exchange server folder this session logged on to

        public bool LoggedOn { get; private set; }

        public RDOExchangeConnectionProperties ExchangeConnectionProperties { get; } = new RDOExchangeConnectionProperties();

        public RDOStores Stores
        {
            get
            {
                if (!LoggedOn) throw Err.Failed("The session is not logged on");
                return new RDOStores(this);
            }
        }

        public string ExchangeMailboxServerName
        {
            get
            {
                if (m_serverDir == null) throw Err.Failed("The session is not logged on to an Exchange server");
                return Path.GetFileName(m_serverDir);
            }
        }

        // A session with no stores yet; PST stores are added through Stores.AddPSTStore.
        public void Logon(object profileName = null, object password = null, object showDialog = null,
            object newSession = null, object parentWindowHandle = null, object noMailbox = null)
        {
            LoggedOn = true;
        }

        // accountName: an alias, a user name (or display name) or a legacyExchangeDN.
        public void LogonExchangeMailbox(string accountName, string serverName)
        {
            string serverDir = Exchange.FindServer(serverName);
            string file = Exchange.FindMailbox(serverDir, accountName)
                ?? Exchange.CreateMailbox(serverDir, Exchange.AliasOf(accountName));
            OpenMailbox(serverDir, file);
        }

        // The server is found the way autodiscover would: the one that holds the mailbox of the
        // address's local part.
        public void LogonHostedExchangeMailbox(string smtpAddress, string userName, string password)
        {
            if (string.IsNullOrEmpty(smtpAddress) || smtpAddress.IndexOf('@') <= 0)
                throw Err.NotFound("The mailbox of \"" + smtpAddress + "\"");
            string alias = smtpAddress.Substring(0, smtpAddress.IndexOf('@'));
            foreach (string serverDir in Exchange.Servers())
            {
                string file = Exchange.FindMailbox(serverDir, alias);
                if (file != null)
                {
                    OpenMailbox(serverDir, file);
                    return;
                }
            }
            throw Err.NotFound("The mailbox of \"" + smtpAddress + "\"");
        }

        private void OpenMailbox(string serverDir, string file)
        {
            OpenStores.Add(new RDOStore(this, file, TxStoreKind.skPrimaryStore));
            string publicFile = Path.Combine(serverDir, Exchange.PublicFoldersFile);
            if (File.Exists(publicFile))
                OpenStores.Add(new RDOStore(this, publicFile, TxStoreKind.skPublicFolders));
            m_serverDir = serverDir;
            LoggedOn = true;
        }

        public RDOPstStore LogonPstStore(string path, object format, string displayName, string password, object encryption)
        {
            RDOPstStore store = AddPst(path, displayName);
            LoggedOn = true;
            return store;
        }

        internal RDOPstStore AddPst(string path, string displayName)
        {
            if (string.IsNullOrEmpty(path)) throw Err.Invalid("No PST path given");
            string full;
            try { full = Path.GetFullPath(path); }
            catch (Exception ex) { throw Err.Invalid(ex.Message); }
            RDOPstStore store = OpenStores.Find(s => s is RDOPstStore && s.FilePath == full) as RDOPstStore;
            if (store == null)
            {
                store = new RDOPstStore(this, full);
                if (!File.Exists(full))
                {
                    if (!Directory.Exists(Path.GetDirectoryName(full)))
                        throw Err.NotFound("The folder of \"" + full + "\"");
                    store.CreateEmpty(string.IsNullOrEmpty(displayName) ? Path.GetFileNameWithoutExtension(full) : displayName,
                        "Top of Personal Folders");
                    store.Save();
                }
                OpenStores.Add(store);
            }
            if (!string.IsNullOrEmpty(displayName)) store.DisplayNameOverride = displayName;
            return store;
        }

        // The mailbox named by a legacyExchangeDN, alias or user name, on this session's server or,
        // when the session has none, on whichever server holds it.
        public RDOStore GetSharedMailbox(object name)
        {
            string account = name == null ? null : name.ToString();
            IEnumerable<string> servers = m_serverDir != null ? new[] { m_serverDir } : Exchange.Servers();
            foreach (string serverDir in servers)
            {
                string file = Exchange.FindMailbox(serverDir, account);
                if (file != null)
                {
                    RDOStore store = new RDOStore(this, file, TxStoreKind.skPrimaryStore);
                    OpenStores.Add(store);
                    LoggedOn = true;
                    return store;
                }
            }
            throw Err.NotFound("The mailbox \"" + account + "\"");
        }

        // path: \\<store name>\<folder>\<subfolder>, folder names escaped as in RDOFolder2.FolderPath.
        public RDOFolder GetFolderFromPath(string path)
        {
            string[] parts = (path ?? "").TrimStart('\\').Split('\\');
            RDOStore store = OpenStores.Find(s => string.Equals(s.Name, parts[0], StringComparison.OrdinalIgnoreCase));
            if (store == null) throw Err.NotFound("The folder \"" + path + "\"");
            RDOFolder folder = store.Root;
            for (int i = 1; i < parts.Length; i++)
            {
                if (parts[i].Length == 0) continue;
                string name = RDOFolder2.Unescape(parts[i]);
                folder = folder.FolderList.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                if (folder == null) throw Err.NotFound("The folder \"" + path + "\"");
            }
            return folder;
        }

        // Writes every changed store to its file and closes them all.
        public void Logoff()
        {
            foreach (RDOStore store in OpenStores.ToArray()) store.Save();
            OpenStores.Clear();
            m_serverDir = null;
            LoggedOn = false;
        }
    }

    public class RDOSessionClass : RDOSession { }

    public class RDOStores : IEnumerable
    {
        private readonly RDOSession m_session;

        internal RDOStores(RDOSession session) { m_session = session; }

        public int Count => m_session.OpenStores.Count;

        public RDOStore this[int index]
        {
            get
            {
                if (index < 1 || index > Count) throw Err.Invalid("Store index " + index + " is out of range");
                return m_session.OpenStores[index - 1];
            }
        }

        public RDOPstStore AddPSTStore(string path, object format, string displayName)
        {
            return m_session.AddPst(path, displayName);
        }

        public IEnumerator GetEnumerator() => m_session.OpenStores.ToArray().GetEnumerator();
    }

    public class RDOStore
    {
        internal readonly RDOSession Session;
        internal readonly string FilePath;
        internal string DisplayName;
        internal string DisplayNameOverride;
        internal bool Dirty;
        private readonly TxStoreKind m_kind;
        private RDOFolder2 m_root;

        internal RDOStore(RDOSession session, string filePath, TxStoreKind kind)
        {
            Session = session;
            FilePath = filePath;
            m_kind = kind;
        }

        // The folder tree, read from the file when first needed.
        internal RDOFolder2 Root
        {
            get
            {
                if (m_root == null) StoreFile.Load(this, FilePath, out DisplayName, out m_root);
                return m_root;
            }
        }

        internal void CreateEmpty(string displayName, string rootName)
        {
            DisplayName = displayName;
            m_root = new RDOFolder2(this, null, rootName, 0);
            Dirty = true;
        }

        public string Name
        {
            get
            {
                string name = DisplayNameOverride ?? (Root != null ? DisplayName : null);
                if (string.IsNullOrEmpty(name)) name = Path.GetFileNameWithoutExtension(FilePath);
                switch (m_kind)
                {
                    case TxStoreKind.skPrimaryStore: return "Mailbox - " + name;
                    case TxStoreKind.skPublicFolders:
                        return name.IndexOf("Public Folders", StringComparison.OrdinalIgnoreCase) >= 0 ? name : "Public Folders - " + name;
                    default: return name;
                }
            }
        }

        public TxStoreKind StoreKind => m_kind;

        public RDOFolder IPMRootFolder => Root;

        // Checks the folder tree: each folder's name is set and unique under its parent, and its
        // default item type is a known one.
        public void ValidateIPMTree()
        {
            Validate(Root);
        }

        private static void Validate(RDOFolder folder)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (RDOFolder sub in folder.FolderList)
            {
                if (string.IsNullOrEmpty(sub.Name) || !names.Add(sub.Name) || sub.DefaultItemType < 0 || sub.DefaultItemType > 5)
                    throw Err.Corrupt("The folder tree of " + folder.Store.FilePath + " is damaged at \"" + sub.Name + "\"");
                Validate(sub);
            }
        }

        // Writes the store to its file if anything changed since it was read.
        public void Save()
        {
            if (m_root == null || (!Dirty && File.Exists(FilePath))) return;
            StoreFile.Save(this, FilePath, DisplayName, m_root);
            Dirty = false;
        }

        // Saves the store and closes it in the session; the file stays.
        public void Remove()
        {
            Save();
            Session.OpenStores.Remove(this);
        }
    }

    public class RDOPstStore : RDOStore
    {
        internal RDOPstStore(RDOSession session, string filePath)
            : base(session, filePath, TxStoreKind.skPstUnicode) { }
    }
}
