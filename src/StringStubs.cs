/// <summary>
/// Static helpers that discard their inputs. SelectSecond returns its second argument, and
/// ReturnEmpty, through ReturnEmptyFlagged, returns string.Empty for any value and flag, null
/// included.
/// </summary>
internal sealed class StringStubs
{
    public StringStubs()
    {
    }

	public static string SelectSecond(string first, string second)
	{
		return second;
	}

	public static string ReturnEmpty(string value)
	{
		return ReturnEmptyFlagged(value, false);
	}

	public static string ReturnEmptyFlagged(string value, bool flag)
	{
		return string.Empty;
	}
}
