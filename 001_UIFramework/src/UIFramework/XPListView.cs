/*
 * A list view that exposes its own item collection and, where the base class keeps items in a
 * private field, installs it there so both share one list. Items carry a stored group number, and
 * a helper adds an item to a group by position.
 */
namespace PrinoVex.UIFramework
{
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;

    public class XPListView : ListView
    {
        private XPListViewItemCollection m_items;

        public XPListView()
        {
            m_items = new XPListViewItemCollection(this);
            // Mono's ListView shows the items of a collection of its own: make it this one
            FieldInfo fldItems = typeof(ListView).GetField("items", BindingFlags.NonPublic | BindingFlags.Instance);
            // If that field is missing or typed differently, nothing is swapped.
            if (fldItems != null && fldItems.FieldType == typeof(ListView.ListViewItemCollection))
                fldItems.SetValue(this, m_items);
        }

        /// <summary>
        /// Hides, not overrides, the base Items property.
        /// </summary>
        public new XPListViewItemCollection Items
        {
            get { return m_items; }
        }
    }

    public class XPListViewItem : ListViewItem
    {
        private int m_groupIndex;

        public XPListViewItem()
        {
        }

        public XPListViewItem(string text)
            : base(text)
        {
        }

        public XPListViewItem(string text, int imageIndex, int groupIndex)
            : base(text, imageIndex)
        {
            m_groupIndex = groupIndex;
        }

        public int GroupIndex
        {
            get { return m_groupIndex; }
            set { m_groupIndex = value; }
        }
    }

    public static class ListViewAPI
    {
        public static void AddItemToGroup(XPListView listView, int itemIndex, int groupIndex)
        {
            // Out-of-range groups are ignored: with 3 groups, a groupIndex of 3 or -1 adds
            // nothing.
            if (groupIndex >= 0 && groupIndex < listView.Groups.Count)
                listView.Groups[groupIndex].Items.Add(listView.Items[itemIndex]);
        }
    }

    public class XPListViewGroupConverter : TypeConverter
    {
    }
}
