/*
 * Reads, writes and prices values that are stored in encoded form inside a player's in-memory
 * record. Each accessor chooses one of three 16-bit encode/decode pipelines from the platform kind
 * held in OffsetTable4, and takes the field offset from OffsetTable4 or, for PlayerStaff, from
 * ShortOffsetTable. The low four bits of the field's absolute address give a rotation count, so
 * the same value is stored differently at different addresses. Each write runs the inverse of its
 * matching read in reverse order, so a value written and then read back comes out unchanged.
 * EstimateTransferValue combines ReadAttributeA with team reputation, age and contract data to
 * produce a fee.
 */
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;
using System;

internal sealed class PlayerValuer
{
    /// <summary>
    /// Source of MemoryAddress, TeamAddress, Value, reputation, age and contract for every read and
    /// write below.
    /// </summary>
    private Player currentPlayer;

    internal PlayerValuer(Player player)
    {
        currentPlayer = player;
    }

    /// <summary>
    /// Decodes attribute A for the platform in OffsetTable4.PrimaryRecordKind and returns -1 when
    /// that kind matches no branch.
    /// </summary>
    internal short ReadAttributeA()
    {
        if (OffsetTable4.PrimaryRecordKind == ScanMode3.Windows)
        {
            int addr = OffsetTable4.TableOffset13;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset12;
            RegisterPack reg = default(RegisterPack);
            // Word2 first holds the full field address; it becomes the rotation key after the AND
            // with 15.
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            // The signed short is widened to 32 bits with sign extension, but only the low 16 bits
            // affect the result because each rotation works on the low ushort and the return value
            // keeps only that part.
            reg.SetWord1((uint)Convert.ToInt32(ProcessMemory.ReadInt16(currentPlayer.MemoryAddress + addr)));
            // Keeps the low four bits, giving a rotation count from 0 to 15; an address of 1000
            // gives 8.
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // Windows decoding is rotate right by k, NOT, rotate right by 8, XOR with a constant,
            // rotate left by k. With k = 0, a stored 0 becomes 65535 after NOT and stays so after
            // the 8-bit rotation, and the XOR gives 22544.
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), (int)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), 8));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 42991U));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)reg.GetWord2LowByte()));
            // Only the low 16 bits are returned, reinterpreted as signed.
            return (short)reg.GetWord1LowUShort();
        }
        if (OffsetTable4.PrimaryRecordKind == ScanMode3.MacOS)
        {
            int addr = OffsetTable4.TableOffset13;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset12;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(ProcessMemory.ReadInt16(currentPlayer.MemoryAddress + addr)));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // The macOS steps are NOT, rotate right by 2, NOT, XOR, then a rotation by k at the
            // end instead of at the start.
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), 2));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 33331U));
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), (int)reg.GetWord2LowByte()));
            return (short)reg.GetWord1LowUShort();
        }
        if (OffsetTable4.PrimaryRecordKind == ScanMode3.Linux)
        {
            int addr = OffsetTable4.TableOffset13;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset12;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(ProcessMemory.ReadInt16(currentPlayer.MemoryAddress + addr)));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // Linux rotates left by k both first and last, around NOT, rotate right by 12 and XOR.
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), 12));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 47114U));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)reg.GetWord2LowByte()));
            return (short)reg.GetWord1LowUShort();
        }
        // -1 marks an unknown platform kind, so it cannot be told apart from a stored value that
        // decodes to -1.
        return -1;
    }

    /// <summary>
    /// Encodes the value and writes it back as a short; for a platform kind that matches no branch
    /// nothing is written.
    /// </summary>
    internal void WriteAttributeA(short unique)
    {
        if (OffsetTable4.PrimaryRecordKind == ScanMode3.Windows)
        {
            int addr = OffsetTable4.TableOffset13;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset12;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(unique));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // This is the Windows read in reverse: rotate right by k, XOR, rotate left by 8, NOT,
            // rotate left by k. Writing 22544 with k = 0 gives 65535 after the XOR and 0 after
            // NOT, which reads back as 22544.
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), (int)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 42991U));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)8));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)reg.GetWord2LowByte()));
            // The encoded ushort is reinterpreted as a signed short before it is written to the
            // same address that supplied the rotation key.
            ProcessMemory.WriteInt16((short)reg.GetWord1LowUShort(), currentPlayer.MemoryAddress + addr);
        }
        else if (OffsetTable4.PrimaryRecordKind == ScanMode3.MacOS)
        {
            int addr = OffsetTable4.TableOffset13;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset12;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(unique));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // Undoes the macOS read: rotate left by k, XOR, NOT, rotate left by 2, NOT.
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 33331U));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)2));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            ProcessMemory.WriteInt16((short)reg.GetWord1LowUShort(), currentPlayer.MemoryAddress + addr);
        }
        else
        {
            // Any kind other than the three handled ones returns here without writing.
            if (OffsetTable4.PrimaryRecordKind != ScanMode3.Linux)
                return;
            int addr = OffsetTable4.TableOffset13;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset12;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(unique));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // Undoes the Linux read: rotate right by k, XOR, rotate left by 12, NOT, rotate right
            // by k.
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), (int)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 47114U));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)12));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), (int)reg.GetWord2LowByte()));
            ProcessMemory.WriteInt16((short)reg.GetWord1LowUShort(), currentPlayer.MemoryAddress + addr);
        }
    }

    /// <summary>
    /// Decodes attribute B by OffsetTable4.SecondaryRecordKind, which is chosen separately from the
    /// kind used for attribute A; returns -1 when the kind matches no branch.
    /// </summary>
    internal short ReadAttributeB()
    {
        if (OffsetTable4.SecondaryRecordKind == ScanMode3.Windows)
        {
            int addr = OffsetTable4.TableOffset15;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset13;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(ProcessMemory.ReadInt16(currentPlayer.MemoryAddress + addr)));
            // Windows applies XOR and NOT before the rotation key is masked and used, and ends
            // with a fixed rotate left by 11 instead of a rotation by k.
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 13121U));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), (int)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)11));
            return (short)reg.GetWord1LowUShort();
        }
        if (OffsetTable4.SecondaryRecordKind == ScanMode3.MacOS)
        {
            int addr = OffsetTable4.TableOffset15;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset13;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(ProcessMemory.ReadInt16(currentPlayer.MemoryAddress + addr)));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // The macOS steps and constant here are the same as the Linux pipeline for attribute
            // A.
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), 12));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 47114U));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)reg.GetWord2LowByte()));
            return (short)reg.GetWord1LowUShort();
        }
        if (OffsetTable4.SecondaryRecordKind == ScanMode3.Linux)
        {
            int addr = OffsetTable4.TableOffset15;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset13;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(ProcessMemory.ReadInt16(currentPlayer.MemoryAddress + addr)));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // Linux XORs with two different constants, one before NOT and a rotate right by 14 and
            // one after, and rotates by k only at the end.
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 51768U));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), 14));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 20102U));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)reg.GetWord2LowByte()));
            return (short)reg.GetWord1LowUShort();
        }
        // As with attribute A, -1 is both the unknown-kind result and a value that can be decoded.
        return -1;
    }

    /// <summary>
    /// Encodes attribute B with the inverse of ReadAttributeB for the same SecondaryRecordKind and
    /// writes it; it does nothing for an unmatched kind.
    /// </summary>
    internal void WriteAttributeB(short currentReputation)
    {
        if (OffsetTable4.SecondaryRecordKind == ScanMode3.Windows)
        {
            int addr = OffsetTable4.TableOffset15;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset13;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(currentReputation));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // Windows reverses the read: rotate right by 11, NOT, rotate left by k, NOT, then the
            // XOR with the same constant last.
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), 11));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 13121U));
            ProcessMemory.WriteInt16((short)reg.GetWord1LowUShort(), currentPlayer.MemoryAddress + addr);
        }
        else if (OffsetTable4.SecondaryRecordKind == ScanMode3.MacOS)
        {
            int addr = OffsetTable4.TableOffset15;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset13;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(currentReputation));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // Matches the Linux encoder for attribute A step for step, since the two reads are
            // also identical.
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), (int)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 47114U));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)12));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), (int)reg.GetWord2LowByte()));
            ProcessMemory.WriteInt16((short)reg.GetWord1LowUShort(), currentPlayer.MemoryAddress + addr);
        }
        else
        {
            if (OffsetTable4.SecondaryRecordKind != ScanMode3.Linux)
                return;
            int addr = OffsetTable4.TableOffset15;
            if (currentPlayer is PlayerStaff)
                addr = ShortOffsetTable.Offset13;
            RegisterPack reg = default(RegisterPack);
            reg.SetWord2((uint)(currentPlayer.MemoryAddress + addr));
            reg.SetWord1((uint)Convert.ToInt32(currentReputation));
            reg.SetWord2(BitOperations.and(reg.GetWord2(), 15));
            // Reverses the Linux read: rotate right by k, XOR with the second constant, rotate
            // left by 14, NOT, XOR with the first constant.
            reg.SetWord1LowUShort(BitOperations.ror(reg.GetWord1LowUShort(), (int)reg.GetWord2LowByte()));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 20102U));
            reg.SetWord1LowUShort(BitOperations.rol(reg.GetWord1LowUShort(), (ushort)14));
            reg.SetWord1(BitOperations.not(reg.GetWord1()));
            reg.SetWord1(BitOperations.xor(reg.GetWord1(), 51768U));
            ProcessMemory.WriteInt16((short)reg.GetWord1LowUShort(), currentPlayer.MemoryAddress + addr);
        }
    }

    /// <summary>
    /// Returns a fee in the currency in use: a positive stored bid is used directly, otherwise a
    /// value is built from attribute A, the player's value and a percentage factor that starts at
    /// 100.
    /// </summary>
    internal int EstimateTransferValue()
    {
        double value = 0.0;
        // Any positive bid skips the whole estimate and goes straight to the currency conversion.
        int bid = ProcessMemory.ReadInt32(currentPlayer.MemoryAddress + OffsetTable4.TableOffset06);
        if (bid > 0)
        {
            value = bid;
        }
        else
        {
            try
            {
                // A player without a team returns 0 directly, without the currency conversion used
                // by the other paths.
                if (currentPlayer.TeamAddress == 0)
                    return 0;
                // The base is 0.69884 times exp(0.0058 × attribute A) times the player's value;
                // when attribute A is 0 it is 0.69884 of Value.
                value = 69.884 * Math.Exp(0.0058 * ReadAttributeA());
                value /= 100.0;
                value = currentPlayer.Value * value;
                Team team = new Team(currentPlayer.TeamAddress);
                short reputation = team.Reputation;
                // A positive gap means the team's reputation is above the player's. A gap of
                // exactly 0 or exactly 1000 matches none of the gap branches below.
                int reputationGap = reputation - currentPlayer.CurrentReputation;
                double factor = 100.0;
                // This cut applies on top of the 25 taken in the else branch below, so a team
                // under 6000 starts from 100 − 64 − 25 = 11.
                if (reputation < 6000)
                    factor -= 64.0;
                // Team 8000 and player 7500 give a gap of 500, so the factor becomes 153.
                if (reputation > 7500)
                {
                    if (reputationGap < 0)
                        factor += 64.0;
                    else if (reputationGap > 0 && reputationGap < 1000)
                        factor += 53.0;
                    else if (reputationGap > 1000)
                        factor -= 13.0;
                }
                else
                {
                    // Every team at 7500 or below loses 25; team 5000 and player 5500 give a gap
                    // of −500, so 11 + 29 = 40.
                    factor -= 25.0;
                    if (reputationGap < 0)
                        factor += 29.0;
                    else if (reputationGap > 0 && reputationGap < 1000)
                        factor += 18.0;
                    else if (reputationGap > 1000)
                        factor -= 13.0;
                }
                int age = currentPlayer.Age;
                // Adds 22 points for each year under 25; an age of 22 adds 66, which turns 153
                // into 219 in the example above.
                if (age < 25 && reputationGap > 0 && currentPlayer.CurrentReputation < 7900)
                {
                    int yearsUnder25 = 25 - age;
                    factor += 22 * yearsUnder25;
                }
                bool isListed = false;
                bool isUnwanted = false;
                Contract contract = currentPlayer.Contract;
                // The branches run in order, so a HotProspect or DecentYoung player whose factor
                // is already 100 or more falls to the last branch and loses 30 as unwanted, while
                // SquadRotation with a factor of 120 or less changes nothing.
                if (contract.TeamStatus == TeamStatus.Indispensable || contract.TeamStatus == TeamStatus.FirstTeam)
                {
                }
                else if (contract.TeamStatus == TeamStatus.SquadRotation && factor > 120.0)
                    factor -= 20.0;
                else if (contract.TeamStatus == TeamStatus.HotProspect && factor < 100.0)
                    factor += 75.0;
                else if (contract.TeamStatus == TeamStatus.DecentYoung && factor < 100.0)
                    factor += 35.0;
                else if (contract.TeamStatus != TeamStatus.SquadRotation)
                {
                    isUnwanted = true;
                    factor -= 30.0;
                }
                // Any transfer status other than TransNone takes off another 30 and marks the
                // player as listed.
                if (contract.TransferStatus.Transfer != TransfStatus.TransNone)
                {
                    factor -= 30.0;
                    isListed = true;
                }
                // Only a negative factor is raised to 40; a factor of exactly 0 stays 0 and sets
                // the value to 0.
                if (factor < 0.0)
                    factor = 40.0;
                // Stops a player who is neither unwanted nor listed from being priced below their
                // own Value when the factor is under 100, by setting it to 110.
                if (!isUnwanted && !isListed && factor < 100.0 && value < currentPlayer.Value)
                    factor = 110.0;
                // The factor is a percentage; 199 multiplies the value by 1.99.
                value *= factor / 100.0;
                if (contract.TeamStatus == TeamStatus.Indispensable || contract.TeamStatus == TeamStatus.FirstTeam)
                {
                    if (age >= 30)
                    {
                        // First-team or indispensable players aged 30 or over are set to the
                        // 200,000,000 cap whatever was computed before.
                        value = 200000000.0;
                    }
                    else
                    {
                        if (contract.Clausules != null)
                        {
                            // Only the first MinimumFeeRelease clause counts; when the estimate is
                            // above its amount, the converted clause amount replaces the estimate.
                            Clausule clausule = contract.Clausules.Find(c => c.Type == ClausuleType.MinimumFeeRelease);
                            if (clausule != null && value > clausule.Value)
                                value = CurrencyConverter.ConvertToGameCurrency(clausule.Value, false);
                        }
                    }
                }
                // Limits the result to 0 to 200,000,000, and a negative value is replaced by half
                // the player's Value. Any exception in the block is swallowed, so the value
                // reached so far is what gets converted.
                if (value > 200000000.0)
                    value = 200000000.0;
                else if (value < 0.0)
                    value = currentPlayer.Value / 2;
            }
            catch (Exception)
            {
            }
        }
        // The double is truncated to int before conversion, so any fraction is dropped.
        return CurrencyConverter.ConvertToUsedCurrency((int)value, false);
    }
}
