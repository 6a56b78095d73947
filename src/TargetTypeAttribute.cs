/*
 * Class-only attribute, not inherited by subclasses, that stores one type and returns it unchanged
 * from GetTargetType, null included.
 */
using System;
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class TargetTypeAttribute : Attribute
{
    private readonly Type _viewType;

    public TargetTypeAttribute(Type viewType)
    {
        _viewType = viewType;
    }

    public Type GetTargetType()
    {
        return _viewType;
    }
}
