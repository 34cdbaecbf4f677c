/*
 * Exception that keeps a detail message and an IChangeTracker context in its own fields, set
 * through the setters. The text goes to neither the base Exception nor Message, so callers read it
 * through GetDetail.
 */
using System;

internal sealed class GameStateException : Exception
{
	private string _message;
	private IChangeTracker _dataSourceHandle;

	public GameStateException(string message, IChangeTracker dataSourceHandle)
	{
		SetDetail(message);
		SetContext(dataSourceHandle);
	}

	public string GetDetail()
	{
		return _message;
	}
	public void SetDetail(string value)
	{
		_message = value;
	}

	internal IChangeTracker GetContext()
	{
		return _dataSourceHandle;
	}
	internal void SetContext(IChangeTracker value)
	{
		_dataSourceHandle = value;
	}
}
