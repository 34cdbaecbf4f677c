/*
 * Holds fifteen signed-byte values, one per position, with nothing read from memory here. A caller
 * fills each slot through its numbered setter, and the values are read back through position-named
 * properties. An unset slot reads 0.
 */
namespace ZalsaTia.GameObjects
{
    internal class SByteSlots
    {
        private sbyte _slot01;
        private sbyte _slot02;
        private sbyte _slot03;
        private sbyte _slot04;
        private sbyte _slot05;
        private sbyte _slot06;
        private sbyte _slot07;
        private sbyte _slot08;
        private sbyte _slot09;
        private sbyte _slot10;
        private sbyte _slot11;
        private sbyte _slot12;
        private sbyte _slot13;
        private sbyte _slot14;
        private sbyte _slot15;

        /// <summary>
        /// The setters store the value as given, with no range check beyond the sbyte type itself
        /// (-128 to 127).
        /// </summary>
        public void SetSlot01(sbyte value) { _slot01 = value; }
        public void SetSlot02(sbyte value) { _slot02 = value; }
        public void SetSlot03(sbyte value) { _slot03 = value; }
        public void SetSlot04(sbyte value) { _slot04 = value; }
        public void SetSlot05(sbyte value) { _slot05 = value; }
        public void SetSlot06(sbyte value) { _slot06 = value; }
        public void SetSlot07(sbyte value) { _slot07 = value; }
        public void SetSlot08(sbyte value) { _slot08 = value; }
        public void SetSlot09(sbyte value) { _slot09 = value; }
        public void SetSlot10(sbyte value) { _slot10 = value; }
        public void SetSlot11(sbyte value) { _slot11 = value; }
        public void SetSlot12(sbyte value) { _slot12 = value; }
        public void SetSlot13(sbyte value) { _slot13 = value; }
        public void SetSlot14(sbyte value) { _slot14 = value; }
        public void SetSlot15(sbyte value) { _slot15 = value; }

        /// <summary>
        /// Slot numbers do not follow EnumPlayerPositions. GK is 0 there but slot 02 here, SW is 1
        /// there but slot 01 here, and TS has no slot at all. After SW, GK and FS, the remaining
        /// slots run alphabetically from AMC to WBR, so map positions by name, never by enum value.
        /// </summary>
        public sbyte SW { get { return _slot01; } }
        public sbyte GK { get { return _slot02; } }
        public sbyte FS { get { return _slot03; } }
        public sbyte AMC { get { return _slot04; } }
        public sbyte AML { get { return _slot05; } }
        public sbyte AMR { get { return _slot06; } }
        public sbyte DC { get { return _slot07; } }
        public sbyte DL { get { return _slot08; } }
        public sbyte DR { get { return _slot09; } }
        public sbyte DMC { get { return _slot10; } }
        public sbyte MC { get { return _slot11; } }
        public sbyte ML { get { return _slot12; } }
        public sbyte MR { get { return _slot13; } }
        public sbyte WBL { get { return _slot14; } }
        public sbyte WBR { get { return _slot15; } }
    }
}
