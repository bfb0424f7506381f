/*
 * Wraps a single local item path string as an immutable value whose equality, hashing and ordering
 * all rest on that string alone. Ordering and equality both use ordinal, case-sensitive
 * comparison, so two changes are equal exactly when their strings match char by char. A null
 * instance sorts before any non-null one.
 */
namespace TfsEngine
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class PendingChange : IEquatable<PendingChange>, IStructuralEquatable, IComparable<PendingChange>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// This is the only field; it is set once by the constructor and read through LocalItem.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string localItem;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string LocalItem {
            get {
                return this.localItem;
            }
        }

        /// <summary>
        /// A null path is accepted; comparisons treat it as less than any non-null path.
        /// </summary>
        public PendingChange(string localItem)
        {
            this.localItem = localItem;
        }

        public int CompareTo(PendingChange obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // The raw ordinal difference is returned rather than -1, 0 or 1; for example
                    // "a" against "c" is negative, so test only the sign.
                    return string.CompareOrdinal(this.localItem, obj.localItem);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            // An argument of another type makes the cast throw InvalidCastException, while null
            // yields 1.
            return this.CompareTo((PendingChange) obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comparer argument is not used, so the result matches CompareTo(PendingChange).
            PendingChange change = (PendingChange) obj;
            if (this != null)
            {
                if (change != null)
                {
                    return string.CompareOrdinal(this.localItem, change.localItem);
                }
                return 1;
            }
            if (change != null)
            {
                return -1;
            }
            return 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int marker = 0;
                // With one field, the shift-add term on the zero running value adds nothing, so
                // the hash is the string's hash plus the constant. A null item gives just the
                // constant.
                return (-1640531527 + ((this.localItem == null) ? 0 : this.localItem.GetHashCode()) + ((marker << 6) + (marker >> 2)));
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                PendingChange change = obj as PendingChange;
                if (change != null)
                {
                    // Case matters here: "A.cs" and "a.cs" are different changes.
                    return string.Equals(this.localItem, change.localItem);
                }
                return false;
            }
            return (obj == null);
        }

        public bool Equals(PendingChange obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return string.Equals(this.localItem, obj.localItem);
                }
                return false;
            }
            return (obj == null);
        }

        public override bool Equals(object obj)
        {
            PendingChange change = obj as PendingChange;
            // Any argument that is not a PendingChange, including null, yields false.
            return ((change != null) && this.Equals(change));
        }
    }
}
