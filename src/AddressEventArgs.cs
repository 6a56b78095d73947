/*
 * Immutable event data pairing an address with its HitReason; GetTarget returns that reason, not
 * an address.
 */
using System;

public sealed class AddressEventArgs : EventArgs
{
    private readonly HitReason _reason;
    private readonly long _address;

    public AddressEventArgs(long address, HitReason reason)
    {
        _address = address;
        _reason = reason;
    }

    public HitReason GetTarget() => _reason;

    public long Address => _address;
}
