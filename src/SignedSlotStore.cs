/// <summary>
/// Keeps fourteen sbyte values, each with a plain getter and setter, and exposes them again through
/// fourteen read-only named properties. The properties map slots 01 to 14 in order, from Corners to
/// Technique. They have no setters, so values change only through the SetSlot methods; every slot
/// starts at 0 and holds -128 to 127.
/// </summary>
internal sealed class SignedSlotStore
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

	/// <summary>
	/// Leaves every slot at its default of 0.
	/// </summary>
	public SignedSlotStore()
	{
	}

	public sbyte GetSlot01()
	{
		return _slot01;
	}
	public void SetSlot01(sbyte value)
	{
		_slot01 = value;
	}
	public sbyte GetSlot02()
	{
		return _slot02;
	}
	public void SetSlot02(sbyte value)
	{
		_slot02 = value;
	}
	public sbyte GetSlot03()
	{
		return _slot03;
	}
	public void SetSlot03(sbyte value)
	{
		_slot03 = value;
	}
	public sbyte GetSlot04()
	{
		return _slot04;
	}
	public void SetSlot04(sbyte value)
	{
		_slot04 = value;
	}
	public sbyte GetSlot05()
	{
		return _slot05;
	}
	public void SetSlot05(sbyte value)
	{
		_slot05 = value;
	}
	public sbyte GetSlot06()
	{
		return _slot06;
	}
	public void SetSlot06(sbyte value)
	{
		_slot06 = value;
	}
	public sbyte GetSlot07()
	{
		return _slot07;
	}
	public void SetSlot07(sbyte value)
	{
		_slot07 = value;
	}
	public sbyte GetSlot08()
	{
		return _slot08;
	}
	public void SetSlot08(sbyte value)
	{
		_slot08 = value;
	}
	public sbyte GetSlot09()
	{
		return _slot09;
	}
	public void SetSlot09(sbyte value)
	{
		_slot09 = value;
	}
	public sbyte GetSlot10()
	{
		return _slot10;
	}
	public void SetSlot10(sbyte value)
	{
		_slot10 = value;
	}
	public sbyte GetSlot11()
	{
		return _slot11;
	}
	public void SetSlot11(sbyte value)
	{
		_slot11 = value;
	}
	public sbyte GetSlot12()
	{
		return _slot12;
	}
	public void SetSlot12(sbyte value)
	{
		_slot12 = value;
	}
	public sbyte GetSlot13()
	{
		return _slot13;
	}
	public void SetSlot13(sbyte value)
	{
		_slot13 = value;
	}
	public sbyte GetSlot14()
	{
		return _slot14;
	}
	public void SetSlot14(sbyte value)
	{
		_slot14 = value;
	}
	/// <summary>
	/// Each property returns its slot's current value, so after SetSlot04(15), Finishing reads 15.
	/// </summary>
	public sbyte Corners { get { return _slot01; } }
	public sbyte Crossing { get { return _slot02; } }
	public sbyte Dribbling { get { return _slot03; } }
	public sbyte Finishing { get { return _slot04; } }
	public sbyte FirstTouch { get { return _slot05; } }
	public sbyte Freekicks { get { return _slot06; } }
	public sbyte Heading { get { return _slot07; } }
	public sbyte LongShots { get { return _slot08; } }
	public sbyte Longthrows { get { return _slot09; } }
	public sbyte Marking { get { return _slot10; } }
	public sbyte Passing { get { return _slot11; } }
	public sbyte PenaltyTaking { get { return _slot12; } }
	public sbyte Tackling { get { return _slot13; } }
	public sbyte Technique { get { return _slot14; } }
}
