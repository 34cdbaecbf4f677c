/*
 * Gives access to one relation entry in game memory. It holds an int address of the related
 * object, an int Flag at +8 and four single bytes at FlagOffsets offsets: object type, subtype
 * (RelationType2), info type and a fourth value byte. Type reads the info byte, and for some kinds
 * the fourth byte as well, to produce one RelationType; its setter writes those bytes back. Value
 * reads and writes whichever byte Type selects. swapRelationsPosition exchanges the stored fields
 * of two entries.
 */
namespace ZalsaTia.GameObjects
{
    internal class Relation : BaseObject
    {
        public Relation(int memoryAddress) : base(memoryAddress)
        {
        }

        public int ObjectAddress
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress + FlagOffsets.NoneFlag); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress + FlagOffsets.NoneFlag); }
        }

        /// <summary>
        /// Flag is not written by the Type setter, and swapRelationsPosition does not move it.
        /// </summary>
        public int Flag
        {
            get { return ProcessMemory.ReadInt32(MemoryAddress + 8); }
            set { ProcessMemory.WriteInt32(value, MemoryAddress + 8); }
        }

        public RelationObjectType ObjectType
        {
            get { return (RelationObjectType) ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.FirstFlag); }
            set { ProcessMemory.WriteByte((byte) value, MemoryAddress + FlagOffsets.FirstFlag); }
        }

        public RelationInfoType RelationInfoType
        {
            get { return (RelationInfoType) ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.ThirdFlag); }
            set { ProcessMemory.WriteByte((byte) value, MemoryAddress + FlagOffsets.ThirdFlag); }
        }

        public RelationType2 RelationType2
        {
            get { return (RelationType2) ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.SecondFlag); }
            set { ProcessMemory.WriteByte((byte) value, MemoryAddress + FlagOffsets.SecondFlag); }
        }

        /// <summary>
        /// For the registration kinds, Value uses the SecondFlag byte, which is the same byte as
        /// RelationType2. For every other kind it uses the FourthFlag byte, which is the same byte
        /// RealValue and RawSubType read.
        /// </summary>
        public byte Value
        {
            get
            {
                RelationType type = Type;
                if ((type == RelationType.LeagueRegistration) || (type == RelationType.UEFARegistration) ||
                    (type == RelationType.SquadRegistration) || (type == RelationType.LibertadoresRegistration) ||
                    (type == RelationType.ClubWorldChampionshipRegistration))
                    return ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.SecondFlag);
                return ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.FourthFlag);
            }
            // For non-registration kinds other than OtherNationality, a value above 50 sets
            // RelationType2 to Legend and any other value sets it to Other. Example: 60 gives
            // Legend and 50 gives Other. The byte then goes to the fourth slot. For FormedAtClub
            // or LikesCountry entries that slot also holds the 1 or 2 that Type decodes, so
            // writing 60 makes Type return Unknown afterwards.
            set
            {
                RelationType type = Type;
                if ((type != RelationType.LeagueRegistration) && (type != RelationType.UEFARegistration) &&
                    (type != RelationType.SquadRegistration) && (type != RelationType.OtherNationality) &&
                    (type != RelationType.LibertadoresRegistration) &&
                    (type != RelationType.ClubWorldChampionshipRegistration))
                {
                    if (value > 50)
                        RelationType2 = ZalsaTia.GameObjects.RelationType2.Legend;
                    else
                        RelationType2 = ZalsaTia.GameObjects.RelationType2.Other;
                    ProcessMemory.WriteByte(value, MemoryAddress + FlagOffsets.FourthFlag);
                    return;
                }
                // For registration kinds the byte overwrites RelationType2, because both share
                // SecondFlag. For OtherNationality nothing is written at all.
                if (type != RelationType.OtherNationality)
                    ProcessMemory.WriteByte(value, MemoryAddress + FlagOffsets.SecondFlag);
            }
        }

        /// <summary>
        /// Reads the fourth byte directly, without the per-type routing that Value applies.
        /// swapRelationsPosition uses it so the byte moves whatever the type.
        /// </summary>
        private byte RealValue
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.FourthFlag); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + FlagOffsets.FourthFlag); }
        }

        /// <summary>
        /// The same byte as RelationInfoType, given as a plain number and read-only.
        /// </summary>
        public byte RawType
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.ThirdFlag); }
        }

        public byte RawSubType
        {
            get { return ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.FourthFlag); }
        }

        public RelationType Type
        {
            get
            {
                // Reads the info byte once and maps it. Kinds whose meaning also depends on the
                // fourth byte read that byte separately.
                switch ((RelationInfoType) ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.ThirdFlag))
                {
                    case RelationInfoType.DeslikesClub:
                        return RelationType.DeslikesClub;
                    case RelationInfoType.DeslikesPerson:
                        return RelationType.DeslikesPerson;
                    // A fourth byte of 1 maps to FormedAtClub_15_21 and 2 maps to
                    // FormedAtClub_0_21. Any other value breaks out of the switch and gives
                    // Unknown. LikesCountry below uses the same rule.
                    case RelationInfoType.FormedAtClub:
                        {
                            byte val = ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.FourthFlag);
                            if (val == 1)
                                return RelationType.FormedAtClub_15_21;
                            if (val == 2)
                                return RelationType.FormedAtClub_0_21;
                            break;
                        }
                    case RelationInfoType.LikesClub:
                        return RelationType.LikesClub;
                    case RelationInfoType.LikesCountry:
                        {
                            byte val = ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.FourthFlag);
                            if (val == 1)
                                return RelationType.LikesCountry_15_21;
                            if (val == 2)
                                return RelationType.LikesCountry_0_21;
                            break;
                        }
                    case RelationInfoType.LikesPerson:
                        return RelationType.LikesPerson;
                    case RelationInfoType.OtherNationality:
                        return RelationType.OtherNationality;
                    case RelationInfoType.RivalClub:
                        return RelationType.RivalClub;
                    case RelationInfoType.PlayedUEFAGame:
                        return RelationType.PlayedUEFAGame;
                    case RelationInfoType.RetiredFromInternationalFootball:
                        return RelationType.RetiredFromInternationalFootball;
                    case RelationInfoType.CompetitionRegistration:
                        {
                            // The fourth byte is cast to PlayerRegistrationType. Registration
                            // kinds not listed in the inner switch give Unknown.
                            var regType = (PlayerRegistrationType)ProcessMemory.ReadByte(MemoryAddress + FlagOffsets.FourthFlag);
                            switch (regType)
                            {
                                case PlayerRegistrationType.UEFARegistration:
                                    return RelationType.UEFARegistration;
                                case PlayerRegistrationType.SquadRegistration:
                                    return RelationType.SquadRegistration;
                                case PlayerRegistrationType.LibertadoresRegistration:
                                    return RelationType.LibertadoresRegistration;
                                case PlayerRegistrationType.ClubWorldChampionshipRegistration:
                                    return RelationType.ClubWorldChampionshipRegistration;
                          }
                            break;
                        }
                    case RelationInfoType.GamesPlayed:
                        return RelationType.GamesPlayed;
                    case RelationInfoType.InternationalStatus:
                        // The info kind InternationalStatus is reported as
                        // InternationalWithdrawal.
                        return RelationType.InternationalWithdrawal;
                }
                // Reached for any info byte not listed above and for the break-outs, so callers
                // must handle Unknown.
                return RelationType.Unknown;
            }
            set
            {
                // Each case writes the info byte and the object type, and some cases also write
                // the fourth byte. The values written there are the ones the getter decodes back.
                // RelationType values with no case, such as Unknown, write nothing.
                switch (value)
                {
                    // UEFARegistration is the only case that also clears the SecondFlag byte, and
                    // so resets RelationType2 and the registration value.
                    case RelationType.UEFARegistration:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.CompetitionRegistration;
                        ObjectType = RelationObjectType.ClubV2;
                        ProcessMemory.WriteByte(0, MemoryAddress + FlagOffsets.FourthFlag);
                        ProcessMemory.WriteByte(0, MemoryAddress + FlagOffsets.SecondFlag);
                        break;
                    case RelationType.LibertadoresRegistration:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.CompetitionRegistration;
                        ObjectType = RelationObjectType.ClubV2;
                        ProcessMemory.WriteByte(2, MemoryAddress + FlagOffsets.FourthFlag);
                        break;
                    case RelationType.ClubWorldChampionshipRegistration:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.CompetitionRegistration;
                        ObjectType = RelationObjectType.ClubV2;
                        ProcessMemory.WriteByte(16, MemoryAddress + FlagOffsets.FourthFlag);
                        break;
                    case RelationType.SquadRegistration:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.CompetitionRegistration;
                        ObjectType = RelationObjectType.ClubV2;
                        ProcessMemory.WriteByte(8, MemoryAddress + FlagOffsets.FourthFlag);
                        break;
                    // Writing 2 or 1 into the fourth byte matches the getter's decoding, so Type
                    // reads back the same FormedAtClub kind.
                    case RelationType.FormedAtClub_0_21:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.FormedAtClub;
                        ObjectType = RelationObjectType.ClubV2;
                        ProcessMemory.WriteByte(2, MemoryAddress + FlagOffsets.FourthFlag);
                        break;
                    case RelationType.FormedAtClub_15_21:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.FormedAtClub;
                        ObjectType = RelationObjectType.ClubV2;
                        ProcessMemory.WriteByte(1, MemoryAddress + FlagOffsets.FourthFlag);
                        break;
                    case RelationType.LikesCountry_0_21:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.LikesCountry;
                        ObjectType = RelationObjectType.Country;
                        ProcessMemory.WriteByte(2, MemoryAddress + FlagOffsets.FourthFlag);
                        break;
                    case RelationType.LikesCountry_15_21:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.LikesCountry;
                        ObjectType = RelationObjectType.Country;
                        ProcessMemory.WriteByte(1, MemoryAddress + FlagOffsets.FourthFlag);
                        break;
                    // The cases from here to GamesPlayed leave the fourth byte as it was, so a
                    // value left from the previous type remains and Value will report it.
                    case RelationType.LikesClub:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.LikesClub;
                        ObjectType = RelationObjectType.Club;
                        break;
                    case RelationType.DeslikesClub:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.DeslikesClub;
                        ObjectType = RelationObjectType.Club;
                        break;
                    case RelationType.LikesPerson:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.LikesPerson;
                        ObjectType = RelationObjectType.Person;
                        break;
                    case RelationType.DeslikesPerson:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.DeslikesPerson;
                        ObjectType = RelationObjectType.Person;
                        break;
                    // OtherNationality also sets RelationType2 to EligibleForNation. The Value
                    // setter never changes this subtype for OtherNationality entries.
                    case RelationType.OtherNationality:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.OtherNationality;
                        ObjectType = RelationObjectType.Country;
                        RelationType2 = ZalsaTia.GameObjects.RelationType2.EligibleForNation;
                        break;
                    case RelationType.RivalClub:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.RivalClub;
                        ObjectType = RelationObjectType.Club;
                        break;
                    case RelationType.PlayedUEFAGame:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.PlayedUEFAGame;
                        ObjectType = RelationObjectType.ClubV2;
                        break;
                    case RelationType.GamesPlayed:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.GamesPlayed;
                        ObjectType = RelationObjectType.Club;
                        break;
                    // These two kinds point at no object: ObjectAddress is set to 0 and a fixed
                    // byte is written into the fourth slot.
                    case RelationType.InternationalWithdrawal:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.InternationalStatus;
                        ObjectType = RelationObjectType.Other;
                        ObjectAddress = 0;
                        ProcessMemory.WriteByte(50, MemoryAddress + FlagOffsets.FourthFlag);
                        break;
                    case RelationType.RetiredFromInternationalFootball:
                        RelationInfoType = ZalsaTia.GameObjects.RelationInfoType.RetiredFromInternationalFootball;
                        ObjectType = RelationObjectType.Other;
                        ObjectAddress = 0;
                        ProcessMemory.WriteByte(100, MemoryAddress + FlagOffsets.FourthFlag);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns false and changes nothing if either entry is null or both use the same address.
        /// Otherwise it reads each pair of fields before writing them, so neither value is lost,
        /// and returns true. Five fields are exchanged: object address, object type, info type,
        /// subtype and the raw fourth byte. Flag at +8 stays with each entry.
        /// </summary>
        public static bool swapRelationsPosition(Relation relA, Relation relB)
        {
            if (relA != null && relB != null && relA.MemoryAddress != relB.MemoryAddress)
            {
                var ObjAddressA = relA.ObjectAddress;
                var ObjAddressB = relB.ObjectAddress;
                relA.ObjectAddress = ObjAddressB;
                relB.ObjectAddress = ObjAddressA;
                var ObjTypeA = relA.ObjectType;
                var ObjTypeB = relB.ObjectType;
                relA.ObjectType = ObjTypeB;
                relB.ObjectType = ObjTypeA;
                var InfoTypeA = relA.RelationInfoType;
                var InfoTypeB = relB.RelationInfoType;
                relA.RelationInfoType = InfoTypeB;
                relB.RelationInfoType = InfoTypeA;
                var SubTypeA = relA.RelationType2;
                var SubTypeB = relB.RelationType2;
                relA.RelationType2 = SubTypeB;
                relB.RelationType2 = SubTypeA;
                var ValueA = relA.RealValue;
                var ValueB = relB.RealValue;
                relA.RealValue = ValueB;
                relB.RealValue = ValueA;
                return true;
            }
            return false;
        }
    }
}
