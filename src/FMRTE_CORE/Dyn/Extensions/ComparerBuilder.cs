/*
 * Turns a sort expression into an IComparer<T> that chains one reflection-based comparison per
 * named property. CreateTypeComparer reads the names with SimpleTokenizer and passes the array of
 * comparisons to TypeComparer. CreateTypeComparison and OrderBy both wrap that comparer. An
 * unknown name throws ParserException at the tokenizer's current position, and ExpectEnd throws if
 * any text is left over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FMRTE_CORE.Dyn.Parsing;

namespace FMRTE_CORE.Dyn.Extensions
{
    /// <summary>
    /// Builds comparers of T from a sort expression: a comma-separated list of property
    /// names, each optionally followed by a direction keyword, read as RowOrdering reads columns.
    /// </summary>
    internal static class ComparerBuilder<T>
    {
        public static Comparison<T> CreateTypeComparison(string sortExpression)
        {
            return CreateTypeComparer(sortExpression).Compare;
        }

        public static IComparer<T> CreateTypeComparer(string sortExpression)
        {
            List<Comparison<T>> comparisons = new List<Comparison<T>>();
            SimpleTokenizer tokenizer = new SimpleTokenizer(sortExpression);
            do
            {
                string name = tokenizer.ReadIdentity();
                // GetProperty finds public properties by exact, case-sensitive name.
                PropertyInfo property = typeof(T).GetProperty(name);
                if (property == null)
                    throw new ParserException(tokenizer.Position, tokenizer.Expression, "Unknown property '" + name + "'.");

                // Strings compare ignoring case in the current culture. Other types go through
                // Comparer.Default, which puts null first and needs IComparable values.
                IComparer comparer = property.PropertyType == typeof(string) ? (IComparer)StringComparer.CurrentCultureIgnoreCase : Comparer.Default;
                // Either of the first two resolved keywords makes direction -1. Otherwise, one of
                // the other two may be consumed and direction stays 1.
                int direction = tokenizer.AdvanceIfIdent(StringResolver.ResolveString(982734907)) ||
                    tokenizer.AdvanceIfIdent(StringResolver.ResolveString(982734918)) ? -1 : 1;
                if (direction == 1 && !tokenizer.AdvanceIfIdent(StringResolver.ResolveString(982734935)))
                    tokenizer.AdvanceIfIdent(StringResolver.ResolveString(982734945));

                // direction, comparer and property are new on each pass, so each lambda keeps its
                // own. Multiplying by -1 reverses that property's order.
                comparisons.Add((x, y) => direction * comparer.Compare(property.GetValue(x, null), property.GetValue(y, null)));
            } while (tokenizer.AdvanceIfSymbol(','));

            tokenizer.ExpectEnd();
            return new TypeComparer<T>(comparisons.ToArray());
        }

        public static IOrderedQueryable<T> OrderBy(IQueryable<T> source, string sortExpression)
        {
            return Queryable.OrderBy(source, x => x, CreateTypeComparer(sortExpression));
        }
    }
}
