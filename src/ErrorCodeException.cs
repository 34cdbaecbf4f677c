using ZalsaTia.Exceptions;

/// <summary>
/// The base always gets ErrorCode.INTERNAL_ERROR, and the int code is stored separately. The
/// message-only constructor stores -1.
/// </summary>
public sealed class ErrorCodeException : FMRTE_Exception
{
    private string errorMessage;
    private int errorCode;

    public ErrorCodeException(string message) : base(message, ErrorCode.INTERNAL_ERROR)
    {
        this.SetErrorMessage(message);

        this.SetErrorCode(-1);
    }

    public ErrorCodeException(string message,int filter):base(message, ErrorCode.INTERNAL_ERROR)
    {
        this.SetErrorMessage(message);

        this.SetErrorCode(filter);
    }

    public string GetErrorMessage()
    {
        return this.errorMessage;
    }

    public void SetErrorMessage(string value)
    {
        this.errorMessage = value;
    }

    public int GetErrorCode()
    {
        return this.errorCode;
    }

    public void SetErrorCode(int value)
    {
        this.errorCode = value;
    }
}
