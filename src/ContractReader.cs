/*
 * Reads and writes one 16-bit value kept in scrambled form at team.MemoryAddress plus
 * MemoryOffsets2.ClubOffset. The scrambling is a chain of rotations, bitwise NOT and XOR, and the
 * chain depends on MemoryOffsets2.CurrentEdition. ReadEncodedValue undoes the chain to return the
 * plain value. For each edition, WriteEncodedValue runs the same steps in reverse order with every
 * rol and ror swapped before writing. The rotation count comes from the low four bits of the
 * field's own address, so an identical value is stored differently at different addresses.
 */
using System;
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;
using FMRTE_Core.Managers;
internal sealed class ContractReader
{
/// <summary>
/// Anchors every read and write. It is set once by the constructor and never checked, so a null
/// team throws NullReferenceException on first use.
/// </summary>
private ZalsaTia.GameObjects.Team team = null;
internal ContractReader(ZalsaTia.GameObjects.Team team)
{
this.team = team;
}
/// <summary>
/// Supports editions 0, 1 and 3 only; any other edition returns -1 without touching memory.
/// </summary>
internal short ReadEncodedValue()
{
if((int)MemoryOffsets2.CurrentEdition == 0)
{
RegisterPack registers;
registers = default(RegisterPack);
registers.SetWord2((uint)(team.MemoryAddress + MemoryOffsets2.ClubOffset));
// The stored short is sign-extended to 32 bits, so a negative value also sets the upper half of
// Word1. NOT and XOR change that half, but only the low 16 bits are returned, so it never reaches
// the result.
registers.SetWord1((uint)System.Convert.ToInt32(ProcessMemory.ReadInt16(team.MemoryAddress + MemoryOffsets2.ClubOffset)));
// Keeps only the low four bits of the address, giving a rotation count from 0 to 15; for example,
// an address ending in hex 3A gives 10.
registers.SetWord2(ZalsaTia.Converters.BitOperations.and(registers.GetWord2(),15));
// Edition 0 decodes in this order: rotate right by the address count, invert, rotate right by 8,
// XOR with the edition constant, rotate left by the address count. The write branch must stay the
// exact reverse.
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(registers.GetWord1LowUShort(),(int)registers.GetWord2LowByte()));
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(registers.GetWord1LowUShort(),8));
registers.SetWord1(ZalsaTia.Converters.BitOperations.xor(registers.GetWord1(),42991));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(registers.GetWord1LowUShort(),(System.UInt16)registers.GetWord2LowByte()));
return ((short)(registers.GetWord1LowUShort()));
}
else if(MemoryOffsets2.CurrentEdition==((ScanMode3)(1)))
{
RegisterPack registers;
registers = default(RegisterPack);
registers.SetWord2((uint)(team.MemoryAddress + MemoryOffsets2.ClubOffset));
registers.SetWord1((uint)System.Convert.ToInt32(ProcessMemory.ReadInt16(team.MemoryAddress + MemoryOffsets2.ClubOffset)));
registers.SetWord2(ZalsaTia.Converters.BitOperations.and(registers.GetWord2(),15));
// In edition 1 the fixed steps come first (invert, rotate right by 2, invert, XOR), and the
// address-based rotation comes last.
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(registers.GetWord1LowUShort(),2));
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
registers.SetWord1(ZalsaTia.Converters.BitOperations.xor(registers.GetWord1(),33331));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(registers.GetWord1LowUShort(),(int)registers.GetWord2LowByte()));
return ((short)(registers.GetWord1LowUShort()));
}
else if(MemoryOffsets2.CurrentEdition==((ScanMode3)(3)))
{
RegisterPack registers;
registers = default(RegisterPack);
registers.SetWord2((uint)(team.MemoryAddress + MemoryOffsets2.ClubOffset));
registers.SetWord1((uint)System.Convert.ToInt32(ProcessMemory.ReadInt16(team.MemoryAddress + MemoryOffsets2.ClubOffset)));
registers.SetWord2(ZalsaTia.Converters.BitOperations.and(registers.GetWord2(),15));
// Edition 3 uses no XOR: a fixed left rotation by 12 between two inversions, wrapped by two
// address-based left rotations.
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(registers.GetWord1LowUShort(),(System.UInt16)registers.GetWord2LowByte()));
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(registers.GetWord1LowUShort(),(System.UInt16)12));
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(registers.GetWord1LowUShort(),(System.UInt16)registers.GetWord2LowByte()));
return ((short)(registers.GetWord1LowUShort()));
}
// An unsupported edition and a stored value that decodes to -1 look the same to callers.
return (-1);
}
/// <summary>
/// For editions other than 0, 1 and 3 nothing is written and nothing is reported.
/// </summary>
internal void WriteEncodedValue(short value)
{
if((int)MemoryOffsets2.CurrentEdition == 0)
{
RegisterPack registers;
registers = default(RegisterPack);
registers.SetWord2((uint)(team.MemoryAddress + MemoryOffsets2.ClubOffset));
// Encodes the caller's value, not the stored one; the address mask below is the same as in the
// read, so both sides rotate by the same count.
registers.SetWord1((uint)System.Convert.ToInt32(value));
registers.SetWord2(ZalsaTia.Converters.BitOperations.and(registers.GetWord2(),15));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(registers.GetWord1LowUShort(),(int)registers.GetWord2LowByte()));
registers.SetWord1(ZalsaTia.Converters.BitOperations.xor(registers.GetWord1(),42991));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(registers.GetWord1LowUShort(),(System.UInt16)8));
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(registers.GetWord1LowUShort(),(System.UInt16)registers.GetWord2LowByte()));
// WriteInt16 takes the value first and the address second.
ProcessMemory.WriteInt16(registers.GetWord1LowUShort(),team.MemoryAddress + MemoryOffsets2.ClubOffset);
}
else if(MemoryOffsets2.CurrentEdition==((ScanMode3)(1)))
{
RegisterPack registers;
registers = default(RegisterPack);
registers.SetWord2((uint)(team.MemoryAddress + MemoryOffsets2.ClubOffset));
registers.SetWord1((uint)System.Convert.ToInt32(value));
registers.SetWord2(ZalsaTia.Converters.BitOperations.and(registers.GetWord2(),15));
// Reverses the edition 1 read: the address rotation that ends decoding runs first here, then the
// XOR, then the inversions around the rotation by 2.
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(registers.GetWord1LowUShort(),(System.UInt16)registers.GetWord2LowByte()));
registers.SetWord1(ZalsaTia.Converters.BitOperations.xor(registers.GetWord1(),33331));
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(registers.GetWord1LowUShort(),(System.UInt16)2));
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
ProcessMemory.WriteInt16(registers.GetWord1LowUShort(),team.MemoryAddress + MemoryOffsets2.ClubOffset);
}
else if(MemoryOffsets2.CurrentEdition==((ScanMode3)(3)))
{
RegisterPack registers;
registers = default(RegisterPack);
registers.SetWord2((uint)(team.MemoryAddress + MemoryOffsets2.ClubOffset));
registers.SetWord1((uint)System.Convert.ToInt32(value));
registers.SetWord2(ZalsaTia.Converters.BitOperations.and(registers.GetWord2(),15));
// Reverses the edition 3 read: every left rotation becomes a right rotation, including the fixed
// one by 12.
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(registers.GetWord1LowUShort(),(int)registers.GetWord2LowByte()));
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(registers.GetWord1LowUShort(),12));
registers.SetWord1(ZalsaTia.Converters.BitOperations.not(registers.GetWord1()));
registers.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(registers.GetWord1LowUShort(),(int)registers.GetWord2LowByte()));
ProcessMemory.WriteInt16(registers.GetWord1LowUShort(),team.MemoryAddress + MemoryOffsets2.ClubOffset);
}
}
}
