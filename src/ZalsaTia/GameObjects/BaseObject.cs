/*
 * Wraps an object that lives at an address in the game process's memory, and gives every such
 * wrapper its identity by that address. The equality operators, both Equals overloads, GetHashCode
 * and CompareTo all go by MemoryAddress, so two wrappers built separately over the same address
 * are equal and hash alike. BaseObjectComparer applies the same address rule in dictionaries and
 * sets. Subclasses add properties that read and write fields at offsets from MemoryAddress.
 */
using System;
using System.Collections.Generic;

namespace ZalsaTia.GameObjects
{
	[Serializable]
    internal class BaseObject : IComparable
    {
        #region Variables

        /// <summary>
        /// Marked non-serialized, so a deserialized copy comes back with MemoryAddress 0 instead of
        /// the saved address.
        /// </summary>
        [NonSerialized]
		public int MemoryAddress;
		/// <summary>
		/// Cache used by subclasses such as City; it starts empty, so the first read of their
		/// searchable name fills it.
		/// </summary>
		protected String _searchableNames = String.Empty;

		#endregion

        internal BaseObject(int memoryAddress)
        {
			this.MemoryAddress = memoryAddress;
        }

        /// <summary>
        /// A base wrapper has no ID of its own and reports -1. City hides this with a `new`
        /// property, so a call through a BaseObject reference still gets -1.
        /// </summary>
        public virtual int ID 
		{
			get
			{
				return -1;
			}
		}
		
		/// <summary>
		/// Reads the same 32 bits as unsigned, so an address above Int32.MaxValue, which is stored
		/// as a negative int, comes back as its true value; e.g. -2147483648 becomes 2147483648.
		/// </summary>
		public UInt32 MemoryAddress_Unsigned
		{
			get
			{
				return (UInt32)this.MemoryAddress;
			}
		}
		
		/// <summary>
		/// The same instance, or two nulls, are equal; if only one side is null they are unequal;
		/// otherwise the addresses decide. The casts to object keep the null checks from calling
		/// this operator again.
		/// </summary>
		public static bool operator ==(BaseObject a, BaseObject b)
        {
            if (ReferenceEquals(a, b))
                return true;

            if (a as object == null || b as object == null)
                return false;

            if (a.MemoryAddress == b.MemoryAddress)
                return true;

            return false;
        }

		public static bool operator !=(BaseObject a, BaseObject b)
        {
            if (ReferenceEquals(a, b))
                return false;

            // Ensure neither side is null
            if (a as object == null || b as object == null)
                return true;

            if (a.MemoryAddress != b.MemoryAddress)
                return true;

            return false;
        }

		public int Compare(object x, object y)
		{
			BaseObject x1 = (BaseObject)x;
			BaseObject y1 = (BaseObject)y;

			if(x1.MemoryAddress != y1.MemoryAddress)
				return 1;

			if(x1.MemoryAddress == y1.MemoryAddress)
				return 0;

			return -1;
		}

		public virtual int CompareTo(object obj)
		{
			BaseObject b = (BaseObject) obj;
			// Orders by the signed int address, so an address stored as a negative value sorts
			// before any positive one. An argument that is not a BaseObject makes the cast throw.
			if (MemoryAddress > b.MemoryAddress)
				return 1;
			if (b.MemoryAddress == MemoryAddress)
				return 0;
			return -1;
		}

		public override int GetHashCode()
        {
            return MemoryAddress;
        }

		public bool Equals(BaseObject obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.MemoryAddress == MemoryAddress;
        }

		public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(BaseObject)) return false;
            return Equals((BaseObject)obj);
        }
	}

	/// <summary>
	/// Equality comparer for collections that matches wrappers by MemoryAddress alone; it agrees
	/// with BaseObject.GetHashCode, so both give the same buckets.
	/// </summary>
	internal class BaseObjectComparer : IEqualityComparer<BaseObject>
	{
		public BaseObjectComparer()
		{}

		#region IEqualityComparer<BaseObject> Members

		public bool Equals(BaseObject x, BaseObject y)
		{
			return (x.MemoryAddress == y.MemoryAddress);
		}

		public int GetHashCode(BaseObject obj)
		{
			return obj.MemoryAddress;
		}

		#endregion
	}
}
