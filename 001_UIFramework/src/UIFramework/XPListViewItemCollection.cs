/*
 * Extends the list view's item collection so that each item added through Add, AddRange or Insert
 * is stored by the base collection first. It is then handed, with its Index and GroupIndex, to
 * ListViewAPI.AddItemToGroup, and only after that announced through ItemAdded. Remove works the
 * other way round: it raises ItemRemoved while the item is still in the collection and then
 * removes it. The typed indexer, Contains, IndexOf and CopyTo pass straight to the base
 * collection. ListViewItemEventArgs carries the affected item to the handlers of both events.
 */
namespace PrinoVex.UIFramework
{
    using System.Windows.Forms;

    public class XPListViewItemCollection : ListView.ListViewItemCollection
    {
        public delegate void ItemAddedEventHandler(object sender, ListViewItemEventArgs e);
        public event ItemAddedEventHandler ItemAdded;

        public delegate void ItemRemovedEventHandler(object sender, ListViewItemEventArgs e);
        public event ItemRemovedEventHandler ItemRemoved;

        /// <summary>
        /// Requiring an XPListView as owner is what lets Add, AddRange and Insert cast each stored
        /// item's ListView back to XPListView.
        /// </summary>
        public XPListViewItemCollection(XPListView owner)
            : base(owner)
        {

        }

        public XPListViewItem Add(XPListViewItem item)
        {
            XPListViewItem listViewItem =
              (XPListViewItem)base.Add(item);
            // The item's Index is only known once base.Add has stored it, so the group call must
            // come after it; adding to a list of three items gives Index 3.
            ListViewAPI.AddItemToGroup((XPListView)listViewItem.ListView,
              listViewItem.Index, listViewItem.GroupIndex);
            // Handlers run only after the item is both stored and placed in its group; with no
            // subscribers nothing is raised.
            if (this.ItemAdded != null)
                this.ItemAdded(this, new ListViewItemEventArgs(listViewItem));
            return listViewItem;
        }

        public XPListViewItem Add(string text)
        {
            var item = new XPListViewItem(text);
            return this.Add(item);
        }

        public XPListViewItem Add(string text, int imageIndex, int groupindex)
        {
            var item = new XPListViewItem(text, imageIndex, groupindex);
            return this.Add(item);
        }

        public void AddRange(XPListViewItem[] values)
        {
            // All items are stored before any group call, so each Index read in the loop is final;
            // an empty array stores nothing and raises nothing.
            base.AddRange(values);
            foreach (XPListViewItem item in values)
            {
                ListViewAPI.AddItemToGroup((XPListView)item.ListView, item.Index, item.GroupIndex);
                if (this.ItemAdded != null)
                    this.ItemAdded(this, new ListViewItemEventArgs(item));
            }
        }

        public bool Contains(XPListViewItem item)
        {
            return base.Contains(item);
        }

        public int IndexOf(XPListViewItem item)
        {
            return base.IndexOf(item);
        }

        public XPListViewItem Insert(int index, XPListViewItem item)
        {
            XPListViewItem listViewItem =
              (XPListViewItem)base.Insert(index, item);
            // The Index read back from the inserted item is the position it was inserted at, so
            // the group call uses that position.
            ListViewAPI.AddItemToGroup((XPListView)listViewItem.ListView,
              listViewItem.Index, listViewItem.GroupIndex);
            if (this.ItemAdded != null)
                this.ItemAdded(this, new ListViewItemEventArgs(listViewItem));
            return listViewItem;
        }

        /// <summary>
        /// Hides the base indexer to return the derived type; the cast throws if a plain
        /// ListViewItem sits at that position, and assigning through it makes no group call and
        /// raises no event.
        /// </summary>
        public new XPListViewItem this[int displayIndex]
        {
            get
            {
                return (XPListViewItem)base[displayIndex];
            }
            set
            {
                base[displayIndex] = value;
            }
        }

        public void Remove(XPListViewItem item)
        {
            // Raised before base.Remove, so handlers still find the item in the collection with a
            // valid Index.
            if (this.ItemRemoved != null)
                this.ItemRemoved(this, new ListViewItemEventArgs(item));
            base.Remove(item);
        }

        public void CopyTo(XPListViewItem[] array, int index)
        {
            base.CopyTo(array, index);
        }
    }

    public class ListViewItemEventArgs : System.EventArgs
    {
        private XPListViewItem mItem;
        public ListViewItemEventArgs(XPListViewItem item)
        {
            this.mItem = new XPListViewItem();
            this.mItem = item;
        }

        public XPListViewItem Item
        {
            get
            {
                return this.mItem;
            }
            set
            {
                this.mItem = value;
            }
        }

    }
}
