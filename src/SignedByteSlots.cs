/*
 * Ten signed-byte values, slot0 to slot9, each with a get/set pair, plus read-only named
 * properties that map the slots in order to Acceleration through Strength. Values can be written
 * only through SetSlotN, since the named properties have no setters.
 */
using System.Xml.Serialization;

internal sealed class SignedByteSlots
{
    #region Campos
    /// <summary>
    /// Each slot holds -128 to 127; a new instance has all ten set to 0.
    /// </summary>
    private sbyte slot0;
    private sbyte slot1;
    private sbyte slot2;
    private sbyte slot3;
    private sbyte slot4;
    private sbyte slot5;
    private sbyte slot6;
    private sbyte slot7;
    private sbyte slot8;
    private sbyte slot9;
    #endregion

    #region Construtor method
    public SignedByteSlots()
    { }
    #endregion

    #region métodos set/get

    public sbyte GetSlot0()
    { return slot0; }
    /// <summary>
    /// Changing slot0 also changes what Acceleration returns, since both read the same field.
    /// </summary>
    public void SetSlot0(sbyte value)
    { slot0 = value; }

    public sbyte GetSlot1()
    { return slot1; }
    public void SetSlot1(sbyte value)
    { slot1 = value; }

    public sbyte GetSlot2()
    { return slot2; }
    public void SetSlot2(sbyte value)
    { slot2 = value; }

    public sbyte GetSlot3()
    { return slot3; }
    public void SetSlot3(sbyte value)
    { slot3 = value; }

    public sbyte GetSlot4()
    { return slot4; }
    public void SetSlot4(sbyte value)
    { slot4 = value; }

    public sbyte GetSlot5()
    { return slot5; }
    public void SetSlot5(sbyte value)
    { slot5 = value; }

    public sbyte GetSlot6()
    { return slot6; }
    public void SetSlot6(sbyte value)
    { slot6 = value; }

    public sbyte GetSlot7()
    { return slot7; }
    public void SetSlot7(sbyte value)
    { slot7 = value; }

    public sbyte GetSlot8()
    { return slot8; }
    public void SetSlot8(sbyte value)
    { slot8 = value; }

    public sbyte GetSlot9()
    { return slot9; }
    public void SetSlot9(sbyte value)
    { slot9 = value; }
    #endregion

    /// <summary>
    /// The names follow the slots in order: slot0 is Acceleration, slot4 is LeftFoot and slot9 is
    /// Strength. Reordering the slots would change which property each value appears under.
    /// </summary>
    public sbyte Acceleration { get { return slot0; } }
    public sbyte Agility { get { return slot1; } }
    public sbyte Balance { get { return slot2; } }
    public sbyte Jumping { get { return slot3; } }
    public sbyte LeftFoot { get { return slot4; } }
    public sbyte NaturalFitness { get { return slot5; } }
    public sbyte Pace { get { return slot6; } }
    public sbyte RightFoot { get { return slot7; } }
    public sbyte Stamina { get { return slot8; } }
    public sbyte Strength { get { return slot9; } }
}
