using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Delegate for a AspectGetter that takes the model object as a parameter.
    /// </summary>
    /// <returns>The value of the property from the given object.</returns>
    public delegate object AspectGetterDelegate(object rowObject);

    /// <summary>
    /// Delegate for a AspectPutter that takes the model object and a new value as parameters.
    /// </summary>
    public delegate void AspectPutterDelegate(object rowObject, object newValue);

    /// <summary>
    /// Convert the given data value to a string
    /// </summary>
    /// <returns>A string representation of the given value</returns>
    public delegate string AspectToStringConverterDelegate(object value);

    /// <summary>
    /// Delegate for a CheckStateGetter
    /// </summary>
    public delegate bool CheckStateGetterDelegate(object rowObject);

    /// <summary>
    /// Delegate for a CheckStatePutter
    /// </summary>
    public delegate CheckState CheckStatePutterDelegate(object rowObject, CheckState newValue);

    /// <summary>
    /// Delegate to return the key that should be used to group the given model object
    /// </summary>
    /// <param name="rowObject">The value whose group is to be returned</param>
    /// <returns>Value to be used as the key</returns>
    public delegate object GroupKeyGetterDelegate(object rowObject);

    /// <summary>
    /// Delegate to convert a group key to a title
    /// </summary>
    /// <param name="groupKey">The key of the group to be titled</param>
    /// <returns>Group title</returns>
    public delegate string GroupKeyToTitleConverterDelegate(object groupKey);

    /// <summary>
    /// Delegate that can fetch an image for the given row
    /// </summary>
    /// <param name="rowObject">Row model object</param>
    /// <returns>A Image, or an Int32 ImageList index</returns>
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>
    /// Delegate that can perform custom drawing on a cell
    /// </summary>
    /// <param name="e">Describes what is going to be drawn</param>
    /// <param name="g">Graphic context for drawing</param>
    /// <param name="r">The cells bounds</param>
    /// <param name="rowObject">The model object that is source of the data for the subitem being drawn</param>
    public delegate void RenderDelegate(DrawListViewSubItemEventArgs e, System.Drawing.Graphics g, System.Drawing.Rectangle r, object rowObject);

    /// <summary>
    /// Delegate to perform some formatting on an olv row
    /// </summary>
    /// <param name="olvItem">The row to be formatted</param>
    public delegate void RowFormatterDelegate(OLVListItem olvItem);

    /// <summary>
    /// Returns the model object for the row at the given index
    /// </summary>
    public delegate object RowGetterDelegate(int rowIndex);

    /// <summary>
    /// Indicates sides of a rectangle
    /// </summary>
    public enum Sides
    {
        /// <summary>
        /// Left side
        /// </summary>
        Left,

        /// <summary>
        /// Top side
        /// </summary>
        Top,

        /// <summary>
        /// Right side
        /// </summary>
        Right,

        /// <summary>
        /// Bottom side
        /// </summary>
        Bottom,

        /// <summary>
        /// All sides
        /// </summary>
        All
    }

    /// <summary>
    /// The delegate that is invoked when ascending or descending sorting is about
    /// to be triggered for a column.
    /// </summary>
    public delegate void SortDelegate(OLVColumn column, SortOrder sortOrder);
}
