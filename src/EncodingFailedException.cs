/*
 * Exception that carries the EncodingDetail describing a failed encoding, exposed through
 * GetDetail.
 */
using System;

public sealed class EncodingFailedException : ApplicationException
{
    private readonly EncodingDetail detail;

    public EncodingFailedException(EncodingDetail detail)
    {
        this.detail = detail;
    }

    public EncodingDetail GetDetail()
    {
        return detail;
    }
}
