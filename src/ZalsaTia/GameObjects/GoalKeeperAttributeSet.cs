/*
 * Holds eleven goalkeeping attribute values as signed bytes, with nothing read from or written to
 * memory here. A caller fills each slot through its own setter, and the values are read back
 * through the named properties. A slot that is never set reads 0.
 */
namespace ZalsaTia.GameObjects
{
    internal class GoalKeeperAttributeSet
    {
        private sbyte _slotA;
        private sbyte _slotB;
        private sbyte _slotC;
        private sbyte _slotD;
        private sbyte _slotE;
        private sbyte _slotF;
        private sbyte _slotG;
        private sbyte _slotH;
        private sbyte _slotI;
        private sbyte _slotJ;
        private sbyte _slotK;

        /// <summary>
        /// The setters only store the value and check no range, so any sbyte from -128 to 127 is
        /// kept as given.
        /// </summary>
        public void SetSlotA(sbyte value) { _slotA = value; }
        public void SetSlotB(sbyte value) { _slotB = value; }
        public void SetSlotC(sbyte value) { _slotC = value; }
        public void SetSlotD(sbyte value) { _slotD = value; }
        public void SetSlotE(sbyte value) { _slotE = value; }
        public void SetSlotF(sbyte value) { _slotF = value; }
        public void SetSlotG(sbyte value) { _slotG = value; }
        public void SetSlotH(sbyte value) { _slotH = value; }
        public void SetSlotI(sbyte value) { _slotI = value; }
        public void SetSlotJ(sbyte value) { _slotJ = value; }
        public void SetSlotK(sbyte value) { _slotK = value; }

        /// <summary>
        /// Slots map in alphabetical order of the names: A is AerialAbility, B is CommandOfArea,
        /// and so on to K, which is Throwing. A caller filling the slots must follow that order.
        /// </summary>
        public sbyte AerialAbility { get { return _slotA; } }
        public sbyte CommandOfArea { get { return _slotB; } }
        public sbyte Communication { get { return _slotC; } }
        public sbyte Eccentricity { get { return _slotD; } }
        public sbyte Handling { get { return _slotE; } }
        public sbyte Kicking { get { return _slotF; } }
        public sbyte OneOnOnes { get { return _slotG; } }
        public sbyte Reflexes { get { return _slotH; } }
        public sbyte RushingOut { get { return _slotI; } }
        public sbyte TendencyToPunch { get { return _slotJ; } }
        public sbyte Throwing { get { return _slotK; } }
    }
}
