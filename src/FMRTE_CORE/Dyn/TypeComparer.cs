/*
 * Combines several comparisons into one ordering: they are tried in array order and the first
 * nonzero result decides, so later ones only break ties, and an empty array makes all items equal.
 */
using System.Collections;
using System.Collections.Generic;

namespace FMRTE_CORE.Dyn
{
    public sealed class TypeComparer<T> : IComparer<T>, IComparer
    {
        private readonly System.Comparison<T>[] comparisons;

        public TypeComparer(System.Comparison<T>[] comparisons) {
            this.comparisons = comparisons;
        }

        public int Compare(T x, T y) {
            for (int i = 0; i < this.comparisons.Length; i++) {
                int compareResult = this.comparisons[i](x, y);
                if (compareResult != 0) {
                    return compareResult;
                }
            }
            return 0;
        }

        /// <summary>
        /// Casts both arguments to T, so arguments of any other type throw InvalidCastException.
        /// </summary>
        public int Compare(object x, object y) {
            return this.Compare((T)x, (T)y);
        }
    }
}
