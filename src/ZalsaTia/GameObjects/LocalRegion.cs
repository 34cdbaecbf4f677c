/*
 * Exposes a region record in another process's memory: ID, name and population are read at
 * HeaderLayout offsets, and Language and Nation are stored as pointers to other records.
 * SearchableNames caches a diacritic-stripped name on first non-empty read.
 */
using ZalsaTia.Converters;
using System;
using System.Windows;

namespace ZalsaTia.GameObjects
{
    class LocalRegion : BaseObject
    {
        public LocalRegion(int memoryAddress) : base(memoryAddress) { }

        public int ID
        {
            get { return ProcessMemory.ReadInt32(this.MemoryAddress + HeaderLayout.Header20); }
        }

        public string Name
        {
            get { return ProcessMemory.ReadString(this.MemoryAddress + HeaderLayout.Header32); }
        }

        public string SearchableNames
        {
            get
            {
                if (String.IsNullOrEmpty(_searchableNames))
                {
                    _searchableNames = this.Name;
                    _searchableNames = _searchableNames.RemoveDiacritics();
                }
                return _searchableNames;
            }
        }

        public int Population
        {
            get { return ProcessMemory.ReadInt32(this.MemoryAddress + HeaderLayout.Header56); }
            set { ProcessMemory.WriteInt32(value, this.MemoryAddress + HeaderLayout.Header56); }
        }

        /// <summary>
        /// The stored int is an object address rather than an ID: the setter writes
        /// value.MemoryAddress, and the getter passes the int it reads to the Language constructor.
        /// A null value is ignored, and a zero pointer still yields Language(0).
        /// </summary>
        public Language Language
        {
            get 
            { 
                int id = ProcessMemory.ReadInt32( this.MemoryAddress + HeaderLayout.Header52 );
                return new Language( id );
            }
            set
            {
                if (value != null )
                    ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + HeaderLayout.Header52); 
            }
        }

        /// <summary>
        /// Holds a Nation pointer at Header48 and follows the same rules as Language.
        /// </summary>
        public Nation Nation
        {
            get
            {
                int id = ProcessMemory.ReadInt32( this.MemoryAddress + HeaderLayout.Header48 );
                return new Nation( id );
            }
            set 
            { 
                if (value != null )
                    ProcessMemory.WriteInt32(value.MemoryAddress, this.MemoryAddress + HeaderLayout.Header48); 
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
