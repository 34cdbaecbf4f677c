/*
 * Exposes an injury record in memory as a pointer to an Injury at offset 0, two 16-bit day counts
 * and a treatment byte. Four boolean properties each read or change one Injury.TreatmentType bit
 * of that byte. Every flag setter reads the byte through Treatment, changes it, and writes the
 * whole byte back.
 */
namespace ZalsaTia.GameObjects
{
    internal class PlayerInjury : BaseObject
    {
        public PlayerInjury(int memoryAddress)
            : base(memoryAddress)
        {
        }

        public Injury Injury
        {
            // The getter wraps the pointer stored at offset 0, and the setter stores the address
            // of the given Injury.
            get { return new Injury(ProcessMemory.ReadInt32(MemoryAddress + 0x0)); }
            set { ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + 0x0); }
        }

        public short MinimumDays
        {
            // MinimumDays and ExtraDays are 16-bit fields at two separate fixed offsets.
            get { return ProcessMemory.ReadInt16(MemoryAddress + ByteConstants2.ConstantEight); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + ByteConstants2.ConstantEight); }
        }

        public short ExtraDays
        {
            get { return ProcessMemory.ReadInt16(MemoryAddress + ByteConstants2.ConstantTen); }
            set { ProcessMemory.WriteInt16(value, MemoryAddress + ByteConstants2.ConstantTen); }
        }

        public byte Treatment
        {
            // This single byte backs all four treatment flags below, so changing one flag rewrites
            // the whole byte.
            get { return (ProcessMemory.ReadByte(MemoryAddress + ByteConstants2.ConstantFifteen)); }
            set { ProcessMemory.WriteByte(value, MemoryAddress + ByteConstants2.ConstantFifteen); }
        }

        [InternationalizedName("ByPhysio")]
        public bool TreatmentByPhysio
        {
            get
            {
                // Any nonzero result of masking with the flag reads as true.
                var theta = Treatment & (int) Injury.TreatmentType.BY_PHYSIO;

                return theta > 0 ? true : false;
            }
            set
            {
                if (!value)
                {
                    // Clearing also masks the byte with 0x0F, so any bits above the low four are
                    // dropped at the same time. For example, a stored 0x93 can keep at most 0x03.
                    Treatment &= 0x0F & ~(int) Injury.TreatmentType.BY_PHYSIO;
                }
                else
                {
                    // Setting a flag only ORs its bit in, so all other bits, including the high
                    // ones, are kept.
                    Treatment |= (int) Injury.TreatmentType.BY_PHYSIO;
                }
            }
        }

        [InternationalizedName("BySpecialist")]
        public bool TreatmentBySpecialist
        {
            get
            {
                var theta = Treatment & (int) Injury.TreatmentType.BY_SPECIALIST;

                return theta > 0 ? true : false;
            }
            set
            {
                if (!value)
                {
                    // This works the same as the physio flag: the cleared bit and all bits above
                    // 0x0F are dropped together.
                    Treatment &= 0x0F & ~(int) Injury.TreatmentType.BY_SPECIALIST;
                }
                else
                {
                    Treatment |= (int) Injury.TreatmentType.BY_SPECIALIST;
                }
            }
        }

        [InternationalizedName("ByInjection")]
        public bool TreatmentByInjection
        {
            get
            {
                var theta = Treatment & (int) Injury.TreatmentType.BY_INJECTION;

                return theta > 0 ? true : false;
            }
            set
            {
                if (!value)
                {
                    // This works the same as the physio flag: the cleared bit and all bits above
                    // 0x0F are dropped together.
                    Treatment &= 0x0F & ~(int) Injury.TreatmentType.BY_INJECTION;
                }
                else
                {
                    Treatment |= (int) Injury.TreatmentType.BY_INJECTION;
                }
            }
        }

        [InternationalizedName("ByIsolation")]
        public bool TreatmentByIsolation
        {
            get
            {
                var theta = Treatment & (int) Injury.TreatmentType.BY_ISOLATION;

                return theta > 0 ? true : false;
            }
            set
            {
                if (!value)
                {
                    // This works the same as the physio flag: the cleared bit and all bits above
                    // 0x0F are dropped together.
                    Treatment &= 0x0F & ~(int) Injury.TreatmentType.BY_ISOLATION;
                }
                else
                {
                    Treatment |= (int) Injury.TreatmentType.BY_ISOLATION;
                }
            }
        }
    }
}
