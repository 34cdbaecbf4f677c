/*
 * Gives access to one retirement record in game memory. It holds the player ID at the start of the
 * entry and two dates at +12 and +20. The Player getter turns the ID into a Player: it first looks
 * the address up in DataLoader.PlayerAddressBySid, and if that fails it searches
 * DataLoader.Players for a matching PlayerSID. The Player setter cannot be used; the retired
 * player is changed through PlayerSID instead.
 */
using System;

namespace ZalsaTia.GameObjects
{
    internal class Retire : BaseObject
    {
        public Retire(int memoryAddress) : base(memoryAddress)
        {
        }

        #region Fields

        /// <summary>
        ///     Is the retired player, looked up by ID.
        /// </summary>
        public Player Player
        {
            get
            {
                // The same int that PlayerSID reads, read again on every access.
                var pid = ProcessMemory.ReadInt32(MemoryAddress);
                int address;
                if (DataLoader.PlayerAddressBySid.TryGetValue(pid, out address))
                    return new Player(address);
                // Used only when the dictionary has no entry for this ID. It returns whatever Find
                // gives when no player matches.
                return DataLoader.Players.Find(delegate(Player p) { return p.PlayerSID == pid; });
            }
            // Always throws, with a resolved message. Assign PlayerSID to point the record at a
            // different player.
            set { throw new Exception(StringResolver.ResolveString(982714972)); }
        }

        /// <summary>
        ///     Is the retired player ID.
        /// </summary>
        public int PlayerSID
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress); }
        }

        public DateTime Date
        {
            // Date is stored at +12 and StartDate at +20, both read and written through
            // ProcessMemory date helpers.
            get { return ProcessMemory.ReadDate(MemoryAddress + 12); }
            set { ProcessMemory.WriteDate(value, MemoryAddress + 12); }
        }

        public DateTime StartDate
        {
            get { return ProcessMemory.ReadDate(MemoryAddress + 20); }
            set { ProcessMemory.WriteDate(value, MemoryAddress + 20); }
        }
#endregion
    }
}
