/*
 * Two exception types that carry extra data: ErrorDetailsException keeps a CodeWriter2 value
 * returned by GetErrorInfo, and StatusCodeException keeps an integer status code in a public
 * field.
 */
using System;

public sealed class ErrorDetailsException : Exception
{
    private readonly CodeWriter2 nested_details;

    public ErrorDetailsException(string message, in CodeWriter2 details)
        : base(message)
    {
        nested_details = details;
    }

    public CodeWriter2 GetErrorInfo() => nested_details;
}

internal class StatusCodeException : Exception
{
    public int StatusCode;

    public StatusCodeException(int statusCode, string message) : base(message)
    {
        StatusCode = statusCode;
    }
}
