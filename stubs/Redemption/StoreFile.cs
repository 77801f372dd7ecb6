// Stand-in for Outlook Redemption (RDO), which cannot be had here: the stand-in's file format,
// the Exchange server folder and the errors it raises.
//
// A PST store and an Exchange mailbox are the same kind of XML file:
//   <Store DisplayName="..."><Folder Name="..." Type="0-5"> <Item Class="IPM.Note"> <Subject>...</Subject>
//   ... <Attachment FileName="..."/> </Item> ... <Deleted> <Item .../> </Deleted> <Folder ...> ... </Folder>
// The one top Folder is the IPM root; Type is the default item type (0 mail, 1 appointment, 2 contact,
// 3 task, 4 journal, 5 note); an Item's child elements are its properties (dates yyyy-MM-ddTHH:mm:ss),
// Attachment elements its attachments; Deleted holds the folder's soft-deleted items (the dumpster).
// SaveAs writes one <Item> element to its file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
    internal static class StoreFile
    {
        internal static void Load(RDOStore store, string path, out string displayName, out RDOFolder2 root)
        {
            XElement e = Read(path);
            if (e.Name != "Store") throw Err.Corrupt(path + " is not a store file");
            displayName = (string)e.Attribute("DisplayName");
            XElement rootElement = e.Element("Folder");
            root = rootElement == null
                ? new RDOFolder2(store, null, "Top of Information Store", 0)
                : ReadFolder(store, null, rootElement);
        }

        internal static void Save(RDOStore store, string path, string displayName, RDOFolder root)
        {
            Write(new XDocument(new XElement("Store",
                displayName == null ? null : new XAttribute("DisplayName", displayName),
                FolderXml(root))), path);
        }

        internal static void SaveItem(RDOMail item, string path) => Write(new XDocument(ItemXml(item)), path);

        internal static void LoadItem(string path, RDOMail item)
        {
            XElement e = Read(path);
            if (e.Name != "Item") throw Err.Corrupt(path + " is not an item file");
            item.Class = (string)e.Attribute("Class") ?? "IPM.Note";
            FillItem(e, item);
        }

        private static RDOFolder2 ReadFolder(RDOStore store, RDOFolder parent, XElement e)
        {
            var folder = new RDOFolder2(store, parent, (string)e.Attribute("Name") ?? "", (int?)e.Attribute("Type") ?? 0);
            foreach (XElement i in e.Elements("Item"))
                folder.ItemList.Add(ReadItem(i, folder));
            foreach (XElement i in e.Elements("Deleted").Elements("Item"))
            {
                RDOMail item = ReadItem(i, folder);
                item.InDumpster = true;
                folder.DeletedList.Add(item);
            }
            foreach (XElement f in e.Elements("Folder"))
                folder.FolderList.Add(ReadFolder(store, folder, f));
            return folder;
        }

        private static RDOMail ReadItem(XElement e, RDOFolder folder)
        {
            RDOMail item = RDOMail.Create((string)e.Attribute("Class"), folder);
            FillItem(e, item);
            return item;
        }

        private static void FillItem(XElement e, RDOMail item)
        {
            item.Props.Clear();
            item.AttachmentNames.Clear();
            foreach (XElement p in e.Elements())
            {
                if (p.Name == "Attachment") item.AttachmentNames.Add((string)p.Attribute("FileName") ?? "");
                else item.Props[p.Name.LocalName] = p.Value;
            }
        }

        private static XElement FolderXml(RDOFolder f) =>
            new XElement("Folder", new XAttribute("Name", f.Name), new XAttribute("Type", f.DefaultItemType),
                f.ItemList.Select(ItemXml),
                f.DeletedList.Count == 0 ? null : new XElement("Deleted", f.DeletedList.Select(ItemXml)),
                f.FolderList.Select(FolderXml));

        private static XElement ItemXml(RDOMail m) =>
            new XElement("Item", new XAttribute("Class", m.Class),
                m.Props.Select(p => new XElement(p.Key, p.Value)),
                m.AttachmentNames.Select(a => new XElement("Attachment", new XAttribute("FileName", a))));

        /// <summary>
        /// A real binary PST file is not XML, so opening one fails here with the corrupt-data error
        /// in this stub, where Redemption would open it.
        /// </summary>
        private static XElement Read(string path)
        {
            try
            {
                // Opened as a file, not as a URI: a path may hold characters a URI would change.
                using (FileStream stream = File.OpenRead(path)) return XDocument.Load(stream).Root;
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is DirectoryNotFoundException)
            {
                throw Err.NotFound("The file " + path);
            }
            catch (UnauthorizedAccessException)
            {
                throw Err.NoAccess("No access to " + path);
            }
            catch (Exception ex)
            {
                throw Err.Corrupt("Cannot read " + path + ": " + ex.Message);
            }
        }

        private static void Write(XDocument doc, string path)
        {
            try
            {
                using (FileStream stream = File.Create(path)) doc.Save(stream);
            }
            catch (Exception ex)
            {
                throw Err.Failed("Cannot write " + path + ": " + ex.Message);
            }
        }
    }

    // The Exchange server: the folder named by REDEMPTION_EXCHANGE_DIR (relative to the current
    // directory), one subfolder per server, one <alias>.xml per mailbox.
    internal static class Exchange
    {
        internal const string Variable = "REDEMPTION_EXCHANGE_DIR";
        internal const string PublicFoldersFile = "Public Folders.xml";

        internal static string[] Servers()
        {
            string dir = Environment.GetEnvironmentVariable(Variable);
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) return new string[0];
            string[] servers = Directory.GetDirectories(Path.GetFullPath(dir));
            Array.Sort(servers, StringComparer.Ordinal);
            return servers;
        }

        // serverName: a server name, its DNS name or a DN ending in cn=<server>.
        internal static string FindServer(string serverName)
        {
            string name = LastCn(serverName ?? "").Trim();
            if (name.IndexOf('.') > 0) name = name.Substring(0, name.IndexOf('.'));
            foreach (string server in Servers())
                if (name.Length > 0 && string.Equals(Path.GetFileName(server), name, StringComparison.OrdinalIgnoreCase))
                    return server;
            throw Err.Network("The Exchange server \"" + serverName + "\" cannot be reached");
        }

        // The mailbox file for an alias, a legacyExchangeDN (its last cn=) or a display name, or null.
        internal static string FindMailbox(string serverDir, string account)
        {
            if (string.IsNullOrWhiteSpace(account)) return null;
            string alias = LastCn(account).Trim();
            List<string> files = Directory.GetFiles(serverDir, "*.xml")
                .Where(f => !string.Equals(Path.GetFileName(f), PublicFoldersFile, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal).ToList();
            return files.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), alias, StringComparison.OrdinalIgnoreCase))
                ?? files.FirstOrDefault(f => string.Equals(DisplayNameOf(f), account.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        internal static string AliasOf(string account)
        {
            string alias = LastCn(account ?? "").Trim();
            if (alias.Length == 0 || alias.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || alias.IndexOfAny(new[] { '\\', '/', ' ' }) >= 0)
                throw Err.NotFound("The mailbox \"" + account + "\"");
            return alias;
        }

        // A new mailbox with the folders Exchange gives every mailbox.
        internal static string CreateMailbox(string serverDir, string alias)
        {
            string path = Path.Combine(serverDir, alias + ".xml");
            var store = new RDOStore(null, path, TxStoreKind.skPrimaryStore);
            store.CreateEmpty(alias, "Top of Information Store");
            var folders = new[] { "Inbox", "Sent Items", "Deleted Items", "Calendar", "Contacts", "Tasks", "Journal", "Notes" };
            var types = new[] { 0, 0, 0, 1, 2, 3, 4, 5 };
            for (int i = 0; i < folders.Length; i++) store.Root.AddFolder(folders[i], types[i]);
            store.Save();
            return path;
        }

        private static string LastCn(string s)
        {
            int i = s.LastIndexOf("cn=", StringComparison.OrdinalIgnoreCase);
            return i >= 0 ? s.Substring(i + 3) : s;
        }

        private static string DisplayNameOf(string file)
        {
            try
            {
                using (FileStream stream = File.OpenRead(file))
                using (XmlReader r = XmlReader.Create(stream))
                {
                    r.MoveToContent();
                    return r.GetAttribute("DisplayName");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    internal static class Err
    {
        private static COMException Make(string message, uint code) => new COMException(message, unchecked((int)code));
        internal static COMException NotFound(string what) => Make(what + " was not found", 0x8004010F);
        internal static COMException Collision(string message) => Make(message, 0x80040604);
        internal static COMException Network(string message) => Make(message, 0x80040115);
        internal static COMException Invalid(string message) => Make(message, 0x80070057);
        internal static COMException NoAccess(string message) => Make(message, 0x80070005);
        internal static COMException Corrupt(string message) => Make(message, 0x8004011B);
        internal static COMException Failed(string message) => Make(message, 0x80004005);
    }
}
