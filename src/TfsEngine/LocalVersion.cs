/*
 * Holds an immutable pair of an item string and an integer version, with value equality, hashing
 * and an ordering so instances can be sorted or used as keys. Ordering goes by item with ordinal
 * string comparison, then by version numerically. Equality needs both fields to match, with
 * ordinal string equality. A null instance sorts before any non-null one.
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
    public sealed class LocalVersion : IEquatable<LocalVersion>, IStructuralEquatable, IComparable<LocalVersion>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Both backing fields are set only in the constructor, and no member of this type assigns
        /// them afterward, so an instance's hash code stays stable while it sits in a hash-based
        /// collection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string item;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int version;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Item {
            get {
                return this.item;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Version {
            get {
                return this.version;
            }
        }

        /// <summary>
        /// A null item is accepted; comparison, equality and hashing all handle it without
        /// throwing.
        /// </summary>
        public LocalVersion(string item, int version)
        {
            this.item = item;
            this.version = version;
        }

        public int CompareTo(LocalVersion obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int result;
                    // Item decides the order first, by ordinal char codes, so "B" sorts before
                    // "a", and a null item sorts before any non-null item. The raw ordinal
                    // difference is returned, so callers should test only its sign. Example:
                    // ("a",5) against ("b",1) gives a negative value without looking at versions.
                    if ((result = string.CompareOrdinal(this.item, obj.item)) < 0)
                    {
                        return result;
                    }
                    if (result > 0)
                    {
                        return result;
                    }
                    int left = this.version;
                    int right = obj.version;
                    // Version decides only when the items are equal, and the result is collapsed
                    // to -1, 0 or 1; for example ("a",2) against ("a",7) gives -1.
                    return ((left >= right) ? ((left > right) ? 1 : 0) : -1);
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
            // becomes a null LocalVersion and yields 1.
            return this.CompareTo((LocalVersion) obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comparer argument is not used, so the result always matches
            // CompareTo(LocalVersion).
            LocalVersion other = (LocalVersion) obj;
            if (this != null)
            {
                if (other != null)
                {
                    int result;
                    if ((result = string.CompareOrdinal(this.item, other.item)) < 0)
                    {
                        return result;
                    }
                    if (result > 0)
                    {
                        return result;
                    }
                    int left = this.version;
                    int right = other.version;
                    return ((left >= right) ? ((left > right) ? 1 : 0) : -1);
                }
                return 1;
            }
            if (other != null)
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
                // Version is mixed in first, then the item's hash, each with a shift-add step on
                // the running value. Because the running value starts at zero, version 3 gives
                // marker = 3 - 1640531527. Sums wrap on overflow in the default unchecked context.
                marker = -1640531527 + (this.version + ((marker << 6) + (marker >> 2)));
                return (-1640531527 + ((this.item == null) ? 0 : this.item.GetHashCode()) + ((marker << 6) + (marker >> 2)));
            }
            return 0;
        }

        public override int GetHashCode()
        {
            // The structural overload never consults its comparer, so both overloads return the
            // same value.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                LocalVersion other = obj as LocalVersion;
                if (other != null)
                {
                    // The item match is ordinal and case-sensitive, and it uses the same two
                    // fields that feed the hash, so equal values hash equally.
                    return (string.Equals(this.item, other.item) && (this.version == other.version));
                }
                return false;
            }
            return (obj == null);
        }

        public bool Equals(LocalVersion obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return (string.Equals(this.item, obj.item) && (this.version == obj.version));
                }
                return false;
            }
            return (obj == null);
        }

        public override bool Equals(object obj)
        {
            LocalVersion other = obj as LocalVersion;
            // Any argument that is not a LocalVersion, including null, yields false.
            return ((other != null) && this.Equals(other));
        }
    }
}
