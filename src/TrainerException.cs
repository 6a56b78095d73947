using System;

/// <summary>
/// Raised when a lighting component cannot be attached to the host it is given.
/// </summary>
public sealed class TrainerException : Exception
{
    public TrainerException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
