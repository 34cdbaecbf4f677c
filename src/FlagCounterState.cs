/// <summary>
/// Holds an integer counter and an enabled flag behind plain getters and setters; they start at 0
/// and false.
/// </summary>
internal sealed class FlagCounterState
{
	private int _counter;

	private bool _enabled;

	public int GetCounter()
	{
		return _counter;
	}
	public void SetCounter(int value)
	{
		_counter = value;
	}

	public bool IsEnabled()
	{
		return _enabled;
	}
	public void SetEnabled(bool value)
	{
		_enabled = value;
	}
}
