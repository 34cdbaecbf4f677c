using System;
using System.Collections.Generic;
using System.Data;

internal static class RowOrdering {
    /// <summary>
    /// Sorts by a comma-separated list of column names. Each name may be followed by a direction
    /// keyword, and later keys only break ties left by earlier ones.
    /// </summary>
    public static OrderedEnumerableRowCollection<TRow> OrderRowsBy<TRow>(
        this EnumerableRowCollection<TRow> rows, string orderExpression) where TRow : DataRow {
        if (rows == null) {
            throw new ArgumentNullException(StringResolver.ResolveString(982734814));
        }

        if (orderExpression == null) {
            throw new ArgumentNullException(StringResolver.ResolveString(982734825));
        }

        DataColumnCollection columns;
        // Column types come from the first row's table, so all rows are taken to share that
        // table's columns.
        using (IEnumerator<TRow> enumerator = rows.GetEnumerator()) {
            if (!enumerator.MoveNext()) {
                // With no rows there is nothing to compare, so any key will do. This only produces
                // the ordered collection type the signature requires.
                return rows.OrderBy(row => row);
            }

            TRow firstRow = enumerator.Current;
            columns = firstRow.Table.Columns;
        }

        OrderedEnumerableRowCollection<TRow> ordered = null;
        FMRTE_CORE.Dyn.Parsing.SimpleTokenizer tokenizer = new FMRTE_CORE.Dyn.Parsing.SimpleTokenizer(orderExpression);
        do {
            string columnName = tokenizer.ReadIdentity();
            if (columnName.Length == 0) {
                throw new FMRTE_CORE.Dyn.Parsing.ParserException(tokenizer.Position, tokenizer.Expression,
                    StringResolver.ResolveString(982734836));
            }

            // Each pass declares a new columnIndex, so every deferred key lambda captures its own
            // column. An unknown name throws with the tokenizer position.
            int columnIndex = columns.IndexOf(columnName);
            if (columnIndex < 0) {
                throw new
                    FMRTE_CORE.Dyn.Parsing.ParserException(tokenizer.Position, tokenizer.Expression,
                        StringResolver.ResolveString(982734864) + columnName +
                        StringResolver.ResolveString(982734879));
            }

            DataColumn column = columns[columnIndex];
            bool ascending = true;
            // Either of two keywords selects descending and either of two others selects
            // ascending. With neither keyword, the column sorts ascending.
            if (tokenizer.AdvanceIfIdent(StringResolver.ResolveString(982734907)) ||
                tokenizer.AdvanceIfIdent(StringResolver.ResolveString(982734918))) {
                ascending = false;
            } else if (tokenizer.AdvanceIfIdent(StringResolver.ResolveString(982734935)) ||
                       tokenizer.AdvanceIfIdent(StringResolver.ResolveString(982734945))) {
                ascending = true;
            }

            if (ordered == null) {
                // String columns compare with the current culture, ignoring case. Other columns
                // use the default comparer on the boxed value, and Field<object> reads DBNull as
                // null.
                if (column.DataType == typeof(string)) {
                    ordered = !ascending
                    ? rows.OrderByDescending(row => row.Field<string>(columnIndex),
                        StringComparer.CurrentCultureIgnoreCase)
                    : rows.OrderBy(row => row.Field<string>(columnIndex),
                        StringComparer.CurrentCultureIgnoreCase);
                } else {
                    ordered = !ascending
                    ? rows.OrderByDescending(row => row.Field<object>(columnIndex))
                    : rows.OrderBy(row => row.Field<object>(columnIndex));
                }
            } else if (column.DataType == typeof(string)) {
                ordered = !ascending
                ? ordered.ThenByDescending(row => row.Field<string>(columnIndex),
                    StringComparer.CurrentCultureIgnoreCase)
                : ordered.ThenBy(row => row.Field<string>(columnIndex),
                    StringComparer.CurrentCultureIgnoreCase);
            } else {
                ordered = !ascending
                ? ordered.ThenByDescending(row => row.Field<object>(columnIndex))
                : ordered.ThenBy(row => row.Field<object>(columnIndex));
            }
        } while (tokenizer.AdvanceIfSymbol(','));

        // Any text left after the last key throws here, not silently.
        tokenizer.ExpectEnd();
        return ordered;
    }
}
