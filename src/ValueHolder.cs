/// <summary>
/// Wraps one int, starting at 0, behind a getter and setter.
/// </summary>
internal sealed class ValueHolder
{
	private int _value;

	public int GetValue()
	{
		return _value;
	}
	public void SetValue(int value)
	{
		_value = value;
	}

	public ValueHolder()
	{
	}
}
