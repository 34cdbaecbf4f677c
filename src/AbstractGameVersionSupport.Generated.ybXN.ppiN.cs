using System;

/// <summary>
/// Both methods return the same fixed date whatever the game state.
/// </summary>
internal sealed class StubDataSource
{
    public DateTime GetDefaultDate()
    {
        return new DateTime(2020, 1, 1);
    }

    public DateTime GetCreatedDate()
    {
        return new DateTime(2020, 1, 1);
    }
}
