/*
 * Holds a column's header text together with the binding string it is paired with.
 */
namespace galmeTo
{
    public class ColumnInfo
    {
        public ColumnInfo() { Header = string.Empty; Binding = string.Empty;}
        /// <summary>
        /// Binding defaults to the header text.
        /// </summary>
        public ColumnInfo(string header) { Header = header; Binding = header; }
        public ColumnInfo(string header, string bind) { Header = header; Binding = bind; }

        public string Header { get; set; }
        public string Binding { get; set; }
    }
}
