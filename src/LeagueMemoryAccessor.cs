/*
 * Reads and writes one Int16 that a League object keeps encoded in process memory at MemoryAddress
 * + StandingOffsets.PrimaryOffsetE. StandingOffsets.platformFlag selects one of three encodings.
 * Each encoding mixes a rotation counted by the low four address bits with bitwise not and xor
 * steps, and two of them add a fixed rotation. ReadLeagueValue decodes the raw value.
 * WriteLeagueValue runs the inverse steps in reverse order before writing, so a value written and
 * read back under the same flag and address comes out unchanged.
 */
using System;
using ZalsaTia.GameObjects;

internal sealed class LeagueMemoryAccessor
{
	private League _leagueGameObject = null;

	internal LeagueMemoryAccessor(League L)
	{
		_leagueGameObject = L;
	}

	/// <summary>
	/// Returns -1 without reading memory when platformFlag matches none of the three versions.
	/// </summary>
	internal Int16 ReadLeagueValue()
	{
		if (StandingOffsets.platformFlag == ScanMode3.Version1)
		{
			// T starts zeroed, then Word2 takes the address and Word1 the raw value. The value is
			// sign-extended through Int32, so a raw -2 becomes 0xFFFFFFFE, and only the low word
			// is returned at the end.
			RegisterPack T = default(RegisterPack);
			T.SetWord2((uint)(_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE));
			T.SetWord1((uint)Convert.ToInt32(ProcessMemory.ReadInt16(_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE)));

			// Masking keeps the low four address bits as the rotation count: an address ending in
			// 0x3A gives 10, so the same stored value decodes differently at another address.
			T.SetWord2(ZalsaTia.Converters.BitOperations.@and(T.GetWord2(), 15));
			// Version1 rotates right by the address count, inverts, xors, then rotates left by the
			// same count.
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(T.GetWord1LowUShort(), (int)T.GetWord2LowByte()));
			T.SetWord1(ZalsaTia.Converters.BitOperations.@not(T.GetWord1()));
			T.SetWord1(ZalsaTia.Converters.BitOperations.xor(T.GetWord1(), 11957u));
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(T.GetWord1LowUShort(), (ushort)T.GetWord2LowByte()));
			return (Int16)T.GetWord1LowUShort();
		}

		else if (StandingOffsets.platformFlag == ScanMode3.Version2)
		{
			RegisterPack T = default(RegisterPack);
			T.SetWord2((uint)(_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE));
			T.SetWord1((uint)Convert.ToInt32(ProcessMemory.ReadInt16(_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE)));

			T.SetWord2(ZalsaTia.Converters.BitOperations.@and(T.GetWord2(), 15));
			// Version2 rotates by the address count first, then inverts, xors, inverts again and
			// ends with a fixed rotation by 6.
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(T.GetWord1LowUShort(), (ushort)T.GetWord2LowByte()));
			T.SetWord1(ZalsaTia.Converters.BitOperations.@not(T.GetWord1()));
			T.SetWord1(ZalsaTia.Converters.BitOperations.xor(T.GetWord1(), 36496u));
			T.SetWord1(ZalsaTia.Converters.BitOperations.@not(T.GetWord1()));
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(T.GetWord1LowUShort(), (ushort)6));

			return (Int16)T.GetWord1LowUShort();
		}
		else if (StandingOffsets.platformFlag == ScanMode3.Version3)
		{
			RegisterPack T = default(RegisterPack);
			T.SetWord2((uint)(_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE));
			T.SetWord1((uint)Convert.ToInt32(ProcessMemory.ReadInt16(_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE)));

			T.SetWord2(ZalsaTia.Converters.BitOperations.@and(T.GetWord2(), 15));
			// Version3 puts two xors around an inversion and a fixed rotation by 14, and uses the
			// address count only in its last rotation.
			T.SetWord1(ZalsaTia.Converters.BitOperations.xor(T.GetWord1(), 51768u));
			T.SetWord1(ZalsaTia.Converters.BitOperations.@not(T.GetWord1()));
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(T.GetWord1LowUShort(), 14));
			T.SetWord1(ZalsaTia.Converters.BitOperations.xor(T.GetWord1(), 20102u));
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(T.GetWord1LowUShort(), (ushort)T.GetWord2LowByte()));

			return (Int16)T.GetWord1LowUShort();
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Encodes writeVal for the current platformFlag and stores the low word where ReadLeagueValue
	/// reads it. With an unknown flag nothing is written and nothing signals it.
	/// </summary>
	internal void WriteLeagueValue(Int16 writeVal)
	{
		RegisterPack T = default(RegisterPack);
		if (StandingOffsets.platformFlag == ScanMode3.Version1)
		{
			T.SetWord2((uint)(_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE));
			T.SetWord1((uint)Convert.ToInt32(writeVal));

			// The rotation count comes from the target address exactly as in ReadLeagueValue, so
			// both must use the same MemoryAddress and PrimaryOffsetE.
			T.SetWord2(ZalsaTia.Converters.BitOperations.@and(T.GetWord2(), 15));
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(T.GetWord1LowUShort(), (int)T.GetWord2LowByte()));
			// Here xor comes before not, the reverse of the read. Inverting and xoring commute, so
			// the order still undoes the read.
			T.SetWord1(ZalsaTia.Converters.BitOperations.xor(T.GetWord1(), 11957u));
			T.SetWord1(ZalsaTia.Converters.BitOperations.@not(T.GetWord1()));
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(T.GetWord1LowUShort(), (ushort)T.GetWord2LowByte()));

			ProcessMemory.WriteInt16((Int16)T.GetWord1LowUShort(), (_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE));
		}
		else if (StandingOffsets.platformFlag == ScanMode3.Version2)
		{
			T.SetWord2((uint)(_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE));
			T.SetWord1((uint)Convert.ToInt32(writeVal));

			T.SetWord2(ZalsaTia.Converters.BitOperations.@and(T.GetWord2(), 15));
			// Undoes the read's final rotate-left by 6 first and its address-count rotation last.
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(T.GetWord1LowUShort(), 6));
			T.SetWord1(ZalsaTia.Converters.BitOperations.@not(T.GetWord1()));
			T.SetWord1(ZalsaTia.Converters.BitOperations.xor(T.GetWord1(), 36496u));
			T.SetWord1(ZalsaTia.Converters.BitOperations.@not(T.GetWord1()));
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(T.GetWord1LowUShort(), (int)T.GetWord2LowByte()));

			ProcessMemory.WriteInt16((Int16)T.GetWord1LowUShort(), (_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE));
		}
		else if (StandingOffsets.platformFlag == ScanMode3.Version3)
		{
			T.SetWord2((uint)(_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE));
			T.SetWord1((uint)Convert.ToInt32(writeVal));

			T.SetWord2(ZalsaTia.Converters.BitOperations.@and(T.GetWord2(), 15));
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.ror(T.GetWord1LowUShort(), (int)T.GetWord2LowByte()));
			T.SetWord1(ZalsaTia.Converters.BitOperations.xor(T.GetWord1(), 20102u));
			T.SetWord1LowUShort(ZalsaTia.Converters.BitOperations.rol(T.GetWord1LowUShort(), (ushort)14));
			T.SetWord1(ZalsaTia.Converters.BitOperations.@not(T.GetWord1()));
			T.SetWord1(ZalsaTia.Converters.BitOperations.xor(T.GetWord1(), 51768u));

			ProcessMemory.WriteInt16((Int16)T.GetWord1LowUShort(), (_leagueGameObject.MemoryAddress + StandingOffsets.PrimaryOffsetE));
		}
	}
}
