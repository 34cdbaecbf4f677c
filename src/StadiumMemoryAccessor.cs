/*
 * Reads and writes 32-bit values kept in an encoded form in process memory, at an offset from a
 * Stadium's MemoryAddress. Both methods choose one of four encoding schemes from
 * ExtraOffsets.defaultScanMode, and each scheme mixes rotations, XOR with constants and bitwise
 * NOT. ReadCode applies the exact inverses of WriteCode's steps in reverse order. Every scheme but
 * Mode2's fixed rotate also rotates by the low five bits of the target address, so the stored word
 * depends on where it is written as well as on the value.
 */
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;

internal sealed class StadiumMemoryAccessor
{
    private Stadium stadium = null;

    internal StadiumMemoryAccessor(Stadium a)
    {
        this.stadium = a;
    }

    /// <summary>
    /// a is the byte offset from the stadium's MemoryAddress, and b is the plain value to encode
    /// and write.
    /// </summary>
    internal void WriteCode(int a, int b)
    {
        // The mode is checked on every call, so a value must be read back under the same mode it
        // was written with to decode correctly.
        if (ExtraOffsets.defaultScanMode == ScanMode3.Mode0)
        {
            RegisterPack pack = default(RegisterPack);
            pack.SetWord0((uint)b);
            pack.SetWord2((uint)(this.stadium.MemoryAddress + a));
            // Keeps the address's low five bits as a rotate count of 0 to 31; for an address
            // ending in 0x24, which is 36, the count is 4.
            pack.SetWord2(BitOperations.@and(pack.GetWord2(), 31));
            pack.SetWord0(BitOperations.rol(pack.GetWord0(), (int)pack.GetWord2LowByte()));
            pack.SetWord0(BitOperations.xor(pack.GetWord0(), 1663554451u));
            pack.SetWord0(BitOperations.rol(pack.GetWord0(), 30));
            pack.SetWord0(BitOperations.@not(pack.GetWord0()));
            pack.SetWord0(BitOperations.ror(pack.GetWord0(), (int)pack.GetWord2LowByte()));
            // When defaultScanMode matches none of the four modes, no branch runs and nothing is
            // written.
            ProcessMemory.WriteInt32((int)pack.GetWord0(), this.stadium.MemoryAddress + a);
            return;
        }
        if (ExtraOffsets.defaultScanMode == ScanMode3.Mode1)
        {
            RegisterPack pack2 = default(RegisterPack);
            pack2.SetWord1((uint)b);
            pack2.SetWord2((uint)(this.stadium.MemoryAddress + a));
            pack2.SetWord2(BitOperations.@and(pack2.GetWord2(), 31));
            pack2.SetWord1(BitOperations.ror(pack2.GetWord1(), (int)pack2.GetWord2LowByte()));
            pack2.SetWord1(BitOperations.xor(pack2.GetWord1(), 1007832710u));
            pack2.SetWord1(BitOperations.rol(pack2.GetWord1(), 30));
            pack2.SetWord1(BitOperations.@not(pack2.GetWord1()));
            pack2.SetWord1(BitOperations.xor(pack2.GetWord1(), 1617218104u));
            ProcessMemory.WriteInt32((int)pack2.GetWord1(), this.stadium.MemoryAddress + a);
            return;
        }
        if (ExtraOffsets.defaultScanMode == ScanMode3.Mode2)
        {
            RegisterPack pack3 = default(RegisterPack);
            pack3.SetWord2((uint)(this.stadium.MemoryAddress + a));
            pack3.SetWord0((uint)b);
            pack3.SetWord2(BitOperations.@and(pack3.GetWord2(), 31));
            // In this scheme a plain 0 is stored as 0xFFFFFFFF at any address: the first NOT gives
            // all ones, the rotate and second NOT give 0, ror 7 leaves 0, and the last NOT gives
            // all ones again.
            pack3.SetWord0(BitOperations.@not(pack3.GetWord0()));
            pack3.SetWord0(BitOperations.rol(pack3.GetWord0(), (int)pack3.GetWord2LowByte()));
            pack3.SetWord0(BitOperations.@not(pack3.GetWord0()));
            pack3.SetWord0(BitOperations.ror(pack3.GetWord0(), 7));
            pack3.SetWord0(BitOperations.@not(pack3.GetWord0()));
            ProcessMemory.WriteInt32((int)pack3.GetWord0(), this.stadium.MemoryAddress + a);
            return;
        }
        if (ExtraOffsets.defaultScanMode == ScanMode3.Mode3)
        {
            RegisterPack pack4 = default(RegisterPack);
            pack4.SetWord2((uint)(this.stadium.MemoryAddress + a));
            pack4.SetWord1((uint)b);
            pack4.SetWord2(BitOperations.@and(pack4.GetWord2(), 31));
            pack4.SetWord1(BitOperations.xor(pack4.GetWord1(), 261271218u));
            pack4.SetWord1(BitOperations.ror(pack4.GetWord1(), 25));
            pack4.SetWord1(BitOperations.xor(pack4.GetWord1(), 3643631827u));
            pack4.SetWord1(BitOperations.@not(pack4.GetWord1()));
            pack4.SetWord1(BitOperations.ror(pack4.GetWord1(), (int)pack4.GetWord2LowByte()));
            ProcessMemory.WriteInt32((int)pack4.GetWord1(), this.stadium.MemoryAddress + a);
        }
    }

    /// <summary>
    /// Decodes the word at MemoryAddress + a with the scheme chosen by defaultScanMode; a value
    /// written by WriteCode under the same mode at the same address reads back unchanged.
    /// </summary>
    internal int ReadCode(int a)
    {
        if (ExtraOffsets.defaultScanMode == ScanMode3.Mode0)
        {
            RegisterPack pack = default(RegisterPack);
            pack.SetWord0(ProcessMemory.ReadUInt32(this.stadium.MemoryAddress + a));
            pack.SetWord2((uint)(this.stadium.MemoryAddress + a));
            pack.SetWord2(BitOperations.@and(pack.GetWord2(), 31));
            // Undoes the write in reverse: the write's final rotate right by the address count is
            // undone first with a rotate left, NOT and XOR undo themselves, rol 30 is undone with
            // ror 30, and the opening rotate left is undone last.
            pack.SetWord0(BitOperations.rol(pack.GetWord0(), (int)pack.GetWord2LowByte()));
            pack.SetWord0(BitOperations.@not(pack.GetWord0()));
            pack.SetWord0(BitOperations.ror(pack.GetWord0(), 30));
            pack.SetWord0(BitOperations.xor(pack.GetWord0(), 1663554451u));
            pack.SetWord0(BitOperations.ror(pack.GetWord0(), (int)pack.GetWord2LowByte()));
            return (int)pack.GetWord0();
        }
        if (ExtraOffsets.defaultScanMode == ScanMode3.Mode1)
        {
            RegisterPack pack2 = default(RegisterPack);
            pack2.SetWord1(ProcessMemory.ReadUInt32(this.stadium.MemoryAddress + a));
            pack2.SetWord2((uint)(this.stadium.MemoryAddress + a));
            pack2.SetWord2(BitOperations.@and(pack2.GetWord2(), 31));
            // Mode1 undoes its final XOR first, then the NOT, then the left rotate by 30, then the
            // first XOR, and ends with a left rotate by the address count to reverse the write's
            // opening rotate right.
            pack2.SetWord1(BitOperations.xor(pack2.GetWord1(), 1617218104u));
            pack2.SetWord1(BitOperations.@not(pack2.GetWord1()));
            pack2.SetWord1(BitOperations.ror(pack2.GetWord1(), 30));
            pack2.SetWord1(BitOperations.xor(pack2.GetWord1(), 1007832710u));
            pack2.SetWord1(BitOperations.rol(pack2.GetWord1(), (int)pack2.GetWord2LowByte()));
            return (int)pack2.GetWord1();
        }
        if (ExtraOffsets.defaultScanMode == ScanMode3.Mode2)
        {
            RegisterPack pack3 = default(RegisterPack);
            pack3.SetWord2((uint)(this.stadium.MemoryAddress + a));
            pack3.SetWord0(ProcessMemory.ReadUInt32(this.stadium.MemoryAddress + a));
            pack3.SetWord2(BitOperations.@and(pack3.GetWord2(), 31));
            pack3.SetWord0(BitOperations.@not(pack3.GetWord0()));
            // Reading 0xFFFFFFFF here gives 0: NOT gives 0, both rotations keep 0, the next NOT
            // gives all ones, and the last NOT gives 0.
            pack3.SetWord0(BitOperations.rol(pack3.GetWord0(), 7));
            pack3.SetWord0(BitOperations.@not(pack3.GetWord0()));
            pack3.SetWord0(BitOperations.ror(pack3.GetWord0(), (int)pack3.GetWord2LowByte()));
            pack3.SetWord0(BitOperations.@not(pack3.GetWord0()));
            return (int)pack3.GetWord0();
        }
        if (ExtraOffsets.defaultScanMode == ScanMode3.Mode3)
        {
            RegisterPack pack4 = default(RegisterPack);
            pack4.SetWord2((uint)(this.stadium.MemoryAddress + a));
            pack4.SetWord1(ProcessMemory.ReadUInt32(this.stadium.MemoryAddress + a));
            pack4.SetWord2(BitOperations.@and(pack4.GetWord2(), 31));
            pack4.SetWord1(BitOperations.rol(pack4.GetWord1(), (int)pack4.GetWord2LowByte()));
            pack4.SetWord1(BitOperations.@not(pack4.GetWord1()));
            pack4.SetWord1(BitOperations.xor(pack4.GetWord1(), 3643631827u));
            pack4.SetWord1(BitOperations.rol(pack4.GetWord1(), 25));
            pack4.SetWord1(BitOperations.xor(pack4.GetWord1(), 261271218u));
            return (int)pack4.GetWord1();
        }
        // -1 is returned when defaultScanMode matches none of the four modes; it cannot be told
        // apart from a stored value that decodes to -1.
        return -1;
    }
}
