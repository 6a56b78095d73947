/*
 * Wraps a Register2 that must belong to the group RegisterTable.IsGroupI accepts, and the
 * constructor throws ArgumentException for any other register. Every value built through the
 * constructor therefore holds such a register. It converts implicitly back to Register2 and
 * compares by the register alone.
 */
using System;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
public readonly struct RegisterValue2 : IEquatable<RegisterValue2>
{
    public readonly Register2 register;

    internal RegisterValue2(Register2 register)
    {
        if (!RegisterTable.IsGroupI(register))
        {
            throw new ArgumentException($"{ResourceStringTable.GetString(105054719)}{register}{ResourceStringTable.GetString(105054406)}", ResourceStringTable.GetString(105054433));
        }
        this.register = register;
    }

    public static implicit operator Register2(RegisterValue2 value)
    {
        return value.register;
    }

    public bool Equals(RegisterValue2 other)
    {
        return register == other.register;
    }

    public override int GetHashCode()
    {
        // The hash is the register's enum value, consistent with Equals, which compares only the
        // register.
        return (int)register;
    }

    public override bool Equals(object obj)
    {
        if (obj is RegisterValue2 other)
        {
            return Equals(other);
        }
        return false;
    }

    public static bool operator ==(RegisterValue2 left, RegisterValue2 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(RegisterValue2 left, RegisterValue2 right)
    {
        return !left.Equals(right);
    }
}
