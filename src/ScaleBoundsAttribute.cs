/*
 * An attribute that can be placed several times on a field, carrying a float minimum (default 0)
 * and maximum (default 99) that are never checked against each other.
 */
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
internal sealed class ScaleBoundsAttribute : Attribute
{
    private float minimum;
    private float maximum = 99f;

    public ScaleBoundsAttribute()
    {
    }

    public float Minimum
    {
        get => this.minimum;
        set => this.minimum = value;
    }

    public float Maximum
    {
        get => this.maximum;
        set => this.maximum = value;
    }
}
