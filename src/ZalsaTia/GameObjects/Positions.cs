/*
 * Gives access to one player's block of position ratings in game memory. Each of fifteen sbyte
 * properties reads or writes one rating at MemoryAddress plus a SlotIndexTable offset. The group
 * properties combine related ratings by taking the largest, and never return less than 0.
 * PositionsDesc turns those groups into a text label, using the cut-off rules that
 * PositionsDescVal also uses to build a numeric code. Every group read goes back to process
 * memory, so results always reflect memory at the time of the call.
 */
namespace ZalsaTia.GameObjects
{
    internal class Positions : BaseObject
    {
        public Positions(int memoryAddress) : base(memoryAddress)
        {
        }

        /// <summary>
        /// Returns the largest of the left, right and central defender ratings, starting from 0, so
        /// all-negative ratings give 0. Example: DefenderLeft 12, DefenderRight 18, DefenderCentral
        /// 5 gives 18.
        /// </summary>
        public int Defender
        {
            get
            {
                var max = 0;
                if (DefenderLeft > max)
                    max = DefenderLeft;
                if (DefenderRight > max)
                    max = DefenderRight;
                if (DefenderCentral > max)
                    max = DefenderCentral;
                return max;
            }
        }

        /// <summary>
        /// The larger of the two wing-back ratings, never below 0.
        /// </summary>
        public int WingBack
        {
            get
            {
                var max = 0;
                if (WingBackLeft > max)
                    max = WingBackLeft;
                if (WingBackRight > max)
                    max = WingBackRight;
                return max;
            }
        }

        /// <summary>
        /// The largest of the three flat midfielder ratings. DefensiveMidfielder is not part of
        /// this group.
        /// </summary>
        public int Midfielder
        {
            get
            {
                var max = 0;
                if (MidfielderLeft > max)
                    max = MidfielderLeft;
                if (MidfielderCentral > max)
                    max = MidfielderCentral;
                if (MidfielderRight > max)
                    max = MidfielderRight;
                return max;
            }
        }

        /// <summary>
        /// The largest of the three attacking midfielder ratings, never below 0.
        /// </summary>
        public int AttackingMidfielder
        {
            get
            {
                var max = 0;
                if (AttackingMidLeft > max)
                    max = AttackingMidLeft;
                if (AttackingMidCentral > max)
                    max = AttackingMidCentral;
                if (AttackingMidRight > max)
                    max = AttackingMidRight;
                return max;
            }
        }

        /// <summary>
        /// The best rating on the right across defender, wing-back, midfielder and attacking
        /// midfielder. Goalkeeper, DefensiveMidfielder and AttackerCentral do not count for any
        /// side.
        /// </summary>
        public int Right
        {
            get
            {
                var max = 0;
                if (DefenderRight > max)
                    max = DefenderRight;
                if (WingBackRight > max)
                    max = WingBackRight;
                if (MidfielderRight > max)
                    max = MidfielderRight;
                if (AttackingMidRight > max)
                    max = AttackingMidRight;
                return max;
            }
        }

        /// <summary>
        /// The left-side mirror of Right, built from the same four roles.
        /// </summary>
        public int Left
        {
            get
            {
                var max = 0;
                if (DefenderLeft > max)
                    max = DefenderLeft;
                if (WingBackLeft > max)
                    max = WingBackLeft;
                if (MidfielderLeft > max)
                    max = MidfielderLeft;
                if (AttackingMidLeft > max)
                    max = AttackingMidLeft;
                return max;
            }
        }

        /// <summary>
        /// The best central rating among defender, midfielder and attacking midfielder.
        /// DefensiveMidfielder and AttackerCentral are not included, and the wing-backs have no
        /// central slot.
        /// </summary>
        public int Centre
        {
            get
            {
                var max = 0;
                if (DefenderCentral > max)
                    max = DefenderCentral;
                if (MidfielderCentral > max)
                    max = MidfielderCentral;
                if (AttackingMidCentral > max)
                    max = AttackingMidCentral;
                return max;
            }
        }

        /// <summary>
        ///     Get the description of where the player can play like (Right Defensive Midfielder, Goalkeeper....)
        /// </summary>
        public string PositionsDesc
        {
            // Each role group rated strictly above 15 adds a separator string and then a label
            // chosen by StringStubs.SelectSecond from two resolved strings. A fixed string comes
            // next, followed by side labels for Right, Left and Centre. The side labels use an
            // inclusive cut-off of 15 or more, so a side rating of exactly 15 counts while a group
            // rating of 15 does not.
            get
            {
                var desc = string.Empty;
                if (Goalkeeper > 15)
                    desc += StringResolver.ResolveString(982740993) + StringStubs.SelectSecond(StringResolver.ResolveString(982714329), StringResolver.ResolveString(982714386));
                if (Defender > 15)
                    desc += StringResolver.ResolveString(982740993) + StringStubs.SelectSecond(StringResolver.ResolveString(982714395), StringResolver.ResolveString(982714450));
                if (WingBack > 15)
                    desc += StringResolver.ResolveString(982740993) + StringStubs.SelectSecond(StringResolver.ResolveString(982714458), StringResolver.ResolveString(982714513));
                if (DefensiveMidfielder > 15)
                    desc += StringResolver.ResolveString(982740993) + StringStubs.SelectSecond(StringResolver.ResolveString(982714522), StringResolver.ResolveString(982714588));
                if (Midfielder > 15)
                    desc += StringResolver.ResolveString(982740993) + StringStubs.SelectSecond(StringResolver.ResolveString(982714597), StringResolver.ResolveString(982714654));
                if (AttackingMidfielder > 15)
                    desc += StringResolver.ResolveString(982740993) + StringStubs.SelectSecond(StringResolver.ResolveString(982714662), StringResolver.ResolveString(982714728));
                if (AttackerCentral > 15)
                    desc += StringResolver.ResolveString(982740993) + StringStubs.SelectSecond(StringResolver.ResolveString(982714737), StringResolver.ResolveString(982714792));
                desc += StringResolver.ResolveString(982729291);
                if (Right >= 15)
                    desc += StringStubs.SelectSecond(StringResolver.ResolveString(982714800), StringResolver.ResolveString(982714852));
                if (Left >= 15)
                    desc += StringStubs.SelectSecond(StringResolver.ResolveString(982714860), StringResolver.ResolveString(982714911));
                if (Centre >= 15)
                    desc += StringStubs.SelectSecond(StringResolver.ResolveString(982714919), StringResolver.ResolveString(982743630));
                // Drops the first character of the text built so far. When at least one group
                // passed its test, that character comes from the first separator piece.
                desc = desc.Substring(1, desc.Length - 1);
                return desc;
            }
        }
        public int PositionsDescVal
        {
            get
            {
                // Starts at -1. The chain below keeps the first group, in the order GK, D, WB, DM,
                // M, AM, ST, whose rating is at least every other group's, so ties go to the
                // earlier group. That group sets the hundreds digit, from 0 to 600.
                var unit = -1;
                var goalkeeper = Goalkeeper;
                var defender = Defender;
                var wingback = WingBack;
                var defensivemidfielder = DefensiveMidfielder;
                var midfielder = Midfielder;
                var attackingmidfielder = AttackingMidfielder;
                var attacker = AttackerCentral;
                if ((goalkeeper >= defender) && (goalkeeper >= wingback) && (goalkeeper >= defensivemidfielder) &&
                    (goalkeeper >= midfielder) && (goalkeeper >= attackingmidfielder) && (goalkeeper >= attacker))
                    unit = 0;
                else if ((defender >= goalkeeper) && (defender >= wingback) && (defender >= defensivemidfielder) &&
                         (defender >= midfielder) && (defender >= attackingmidfielder) && (defender >= attacker))
                    unit = 100;
                else if ((wingback >= goalkeeper) && (wingback >= defender) && (wingback >= defensivemidfielder) &&
                         (wingback >= midfielder) && (wingback >= attackingmidfielder) && (wingback >= attacker))
                    unit = 200;
                else if ((defensivemidfielder >= goalkeeper) && (defensivemidfielder >= wingback) &&
                         (defensivemidfielder >= defender) && (defensivemidfielder >= midfielder) &&
                         (defensivemidfielder >= attackingmidfielder) && (defensivemidfielder >= attacker))
                    unit = 300;
                else if ((midfielder >= goalkeeper) && (midfielder >= wingback) && (midfielder >= defensivemidfielder) &&
                         (midfielder >= defender) && (midfielder >= attackingmidfielder) && (midfielder >= attacker))
                    unit = 400;
                else if ((attackingmidfielder >= goalkeeper) && (attackingmidfielder >= wingback) &&
                         (attackingmidfielder >= defensivemidfielder) && (attackingmidfielder >= midfielder) &&
                         (attackingmidfielder >= defender) && (attackingmidfielder >= attacker))
                    unit = 500;
                else if ((attacker >= goalkeeper) && (attacker >= wingback) && (attacker >= defensivemidfielder) &&
                         (attacker >= midfielder) && (attacker >= attackingmidfielder) && (attacker >= defender))
                    unit = 600;
                // Each group other than the chosen one that is rated above 15 adds 10. At most six
                // groups can add, so this adds no more than 60 and never carries into the
                // hundreds. The chosen group adds nothing here whatever its rating.
                if ((goalkeeper > 15) && (unit != 0))
                    unit += 10;
                if ((Defender > 15) && (unit != 100))
                    unit += 10;
                if ((WingBack > 15) && (unit != 200))
                    unit += 10;
                if ((DefensiveMidfielder > 15) && (unit != 300))
                    unit += 10;
                if ((Midfielder > 15) && (unit != 400))
                    unit += 10;
                if ((AttackingMidfielder > 15) && (unit != 500))
                    unit += 10;
                if ((AttackerCentral > 15) && (unit != 600))
                    unit += 10;
                // The side bonuses are Right +2, Left +3 and Centre +1, each for a rating of 15 or
                // more. Example: Defender is the top group at 18, Midfielder is 17 and
                // DefensiveMidfielder is 16, giving 100 + 20 = 120. If Right and Centre are also
                // 15 or more, the result is 123. Right plus Centre adds 3, the same as Left alone.
                if (unit != -1)
                {
                    if (Right >= 15)
                        unit += 2;
                    if (Left >= 15)
                        unit += 3;
                    if (Centre >= 15)
                        unit += 1;
                }
                return unit;
            }
        }
        /// <summary>
        /// The SlotIndexTable offsets do not follow declaration order: DefensiveMidfielder uses
        /// SlotIndex16 and DefenderRight uses SlotIndex17. Sweeper at SlotIndex24 belongs to no
        /// group and is ignored by both description properties.
        /// </summary>
        public sbyte Goalkeeper
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex07); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex07); }
        }

        public sbyte Sweeper
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex24); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex24); }
        }

        public sbyte AttackerCentral
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex10); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex10); }
        }

        public sbyte AttackingMidCentral
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex11); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex11); }
        }

        public sbyte AttackingMidLeft
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex12); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex12); }
        }

        public sbyte AttackingMidRight
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex13); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex13); }
        }

        public sbyte DefenderCentral
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex14); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex14); }
        }

        public sbyte DefenderLeft
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex15); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex15); }
        }

        public sbyte DefenderRight
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex17); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex17); }
        }

        public sbyte DefensiveMidfielder
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex16); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex16); }
        }

        public sbyte MidfielderCentral
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex18); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex18); }
        }

        public sbyte MidfielderLeft
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex19); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex19); }
        }

        public sbyte MidfielderRight
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex20); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex20); }
        }

        public sbyte WingBackLeft
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex21); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex21); }
        }

        public sbyte WingBackRight
        {
            get { return ProcessMemory.ReadSByte(MemoryAddress + SlotIndexTable.SlotIndex22); }
            set { ProcessMemory.WriteSByte(value, MemoryAddress + SlotIndexTable.SlotIndex22); }
        }
    }
}
