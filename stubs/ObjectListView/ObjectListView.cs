// Stands in for the ObjectListView library, which no registry here serves: a plain ListView
// with only the members this program calls.
using System.Collections;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A ListView in Details view that shows model objects, one row an object, one cell a column.
    /// </summary>
    public class ObjectListView : ListView
    {
        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
            MultiSelect = false;
            HideSelection = false;
        }

        /// <summary>
        /// The model object of the selected row, or null.
        /// </summary>
        public object SelectedObject
        {
            get { return SelectedItems.Count == 0 ? null : ((OLVListItem)SelectedItems[0]).RowObject; }
        }

        /// <summary>
        /// Replaces the rows with one row for each of the given objects.
        /// </summary>
        public void SetObjects(IEnumerable objects)
        {
            Items.Clear();
            foreach (var rowObject in objects) { Items.Add(new OLVListItem(rowObject)); }
            BuildList();
        }

        /// <summary>
        /// Reads every cell again from its row's object.
        /// </summary>
        public void BuildList()
        {
            BeginUpdate();
            foreach (OLVListItem item in Items)
            {
                for (var i = 0; i < Columns.Count; i++)
                {
                    var text = "" + ((OLVColumn)Columns[i]).AspectGetter(item.RowObject);
                    if (i < item.SubItems.Count) { item.SubItems[i].Text = text; }
                    else { item.SubItems.Add(text); }
                }
            }
            EndUpdate();
        }
    }

    /// <summary>
    /// A column whose AspectGetter gives the cell's value for a row's object.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        public AspectGetterDelegate AspectGetter { get; set; }
    }

    /// <summary>
    /// A row that keeps the model object it shows.
    /// </summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }
    }
}
