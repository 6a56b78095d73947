using System;
using System.Threading;

internal struct CountedSignal
{
    private int _initialized;
    private int _closeRequested;
    private int _refCount;

    internal void Initialize()
    {
        _initialized = 1;
        _refCount = 1;
    }

    internal bool TryAcquire()
    {
        if (Interlocked.CompareExchange(ref _closeRequested, 1, 0) != 0)
        {
            return false;
        }
        return _initialized != 0;
    }

    internal bool TryIncrementCount()
    {
        int count;
        do
        {
            count = _refCount;
            if (count == 0)
            {
                return false;
            }
        } while (count != Interlocked.CompareExchange(ref _refCount, count + 1, count));
        return true;
    }

    internal void AcquireOrThrow()
    {
        if (_closeRequested != 0 || !TryIncrementCount())
        {
            throw CreateDisposedException();
        }
    }

    internal bool TryDecrement()
    {
        if (Interlocked.Decrement(ref _refCount) != 0)
        {
            return false;
        }
        return _initialized != 0;
    }

    private static Exception CreateDisposedException()
    {
        return ExceptionFactory.CreateDisposedException();
    }
}
