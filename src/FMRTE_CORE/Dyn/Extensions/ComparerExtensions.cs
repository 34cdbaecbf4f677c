using System;
using System.Collections.Generic;
using System.Linq;

namespace FMRTE_CORE.Dyn.Extensions
{

    internal static class ComparerExtensions
    {
        /// <summary>
        /// Sorts the elements of a List using a sort expression.
        /// </summary>
        public static void Sort<T>(this List<T> list, string sortExpression)
        {
            // Unlike the array overloads, this does no null checks. List.Sort is unstable, so
            // elements the expression ranks equal may change their relative order.
            Comparison<T> comparison = ComparerBuilder<T>.CreateTypeComparison(sortExpression);
            list.Sort(comparison);
        }

        /// <summary>
        /// Sorts the elements in a range of elements in List<T> using a sort expression implementation.
        /// </summary>
        public static void Sort<T>(this List<T> list, int index, int count, string sortExpression)
        {
            IComparer<T> comparer = ComparerBuilder<T>.CreateTypeComparer(sortExpression);
            list.Sort(index, count, comparer);
        }

        /// <summary>
        /// Sorts an array using a sort expression.
        /// </summary>
        public static void Sort<T>(this T[] array, string sortExpression)
        {
            if (array == null)
                throw new System.ArgumentNullException(StringResolver.ResolveString(982735972));

            if (sortExpression == null)
                throw new System.ArgumentNullException(StringResolver.ResolveString(982735983));

            Comparison<T> comparison = ComparerBuilder<T>.CreateTypeComparison(sortExpression);
            // Array.Sort is unstable as well. Use the sequence OrderBy when equal elements must
            // keep their order.
            Array.Sort<T>(array, comparison);
        }

        /// <summary>
        /// Sorts a range of elements in an array using a sort expression.
        /// </summary>
        public static void Sort<T>(this T[] array, int index, int length, string sortExpression)
        {
            if (array == null)
                throw new System.ArgumentNullException(StringResolver.ResolveString(982735994));

            if (sortExpression == null)
                throw new System.ArgumentNullException(StringResolver.ResolveString(982736005));

            IComparer<T> comparer = ComparerBuilder<T>.CreateTypeComparer(sortExpression);
            Array.Sort<T>(array, index, length, comparer);
        }

        /// <summary>
        /// Determines whether a collection is sorted.
        /// </summary>
        public static bool IsOrderedBy<T>(this IEnumerable<T> source, string sortExpression)
        {
            if (source == null)
                throw new System.ArgumentNullException(StringResolver.ResolveString(982736016));

            if (sortExpression == null)
                throw new System.ArgumentNullException(StringResolver.ResolveString(982736027));

            using (IEnumerator<T> enumerator = source.GetEnumerator())
            {
                // Empty and single-element sequences count as ordered. For an empty source the
                // comparison is never built, so an invalid expression returns true instead of
                // throwing.
                if (!enumerator.MoveNext())
                    return true;

                T prevValue = enumerator.Current;

                Comparison<T> comparison = ComparerBuilder<T>.CreateTypeComparison(sortExpression);
                while (enumerator.MoveNext())
                {
                    T currValue = enumerator.Current;
                    // Only a strict decrease fails, so equal neighbours are accepted. The source
                    // is walked once, so one-shot sequences work.
                    if (comparison(prevValue, currValue) > 0)
                        return false;
                    prevValue = currValue;
                }

                return true;
            }
        }

        /// <summary>
        /// Ensures that the sort expressions of the comparer are valid. Otherwise, it throws an exception.
        /// </summary>
        public static void ValidateSortExpression<T>(this IEnumerable<T> source, string sortExpression)
        {
            // The result is discarded and source is never read. Only T and the expression matter,
            // and any error comes from building the comparison.
            ComparerBuilder<T>.CreateTypeComparison(sortExpression);
        }

        /// <summary>
        /// Sorts the elements of a sequence according to a sort expression.
        /// </summary>
        public static IEnumerable<T> OrderBy<T>(this IEnumerable<T> source, string sortExpression)
        {
            if (source == null)
                throw new System.ArgumentNullException(StringResolver.ResolveString(982736038));

            if (sortExpression == null)
                throw new System.ArgumentNullException(StringResolver.ResolveString(982736049));

            // The comparer is built now, so a bad expression fails at the call and not on
            // enumeration. The ordering itself is deferred and stable.
            System.Collections.Generic.IComparer<T> comparer = ComparerBuilder<T>.CreateTypeComparer(sortExpression);
            return System.Linq.Enumerable.OrderBy<T, T>(source, x => x, comparer);
        }

        /// <summary>
        /// Sorts the elements of a sequence according to a sort expression.
        /// </summary>
        public static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> source, string sortExpression)
        {
            return ComparerBuilder<T>.OrderBy(source, sortExpression);
        }
    }
}
