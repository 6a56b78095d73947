using System.Windows.Controls;
using System.Windows;
using System;
using System.ComponentModel;

/// <summary>
/// Subclasses implement Dispose, which runs when the followed element raises Unloaded.
/// </summary>
public abstract class TargetedControl : Control, IDisposable
{
    /// <summary>
    /// The element whose Unloaded event currently holds this control's handler.
    /// OnTargetPropertyChanged reads it as the old element to detach, because the callback's own
    /// old value is not used.
    /// </summary>
    private FrameworkElement attachedElement;
    protected FrameworkElement GetAttachedElement() { return attachedElement; }
    protected void SetAttachedElement(FrameworkElement std) { attachedElement = std; }
    /// <summary>
    /// Reached both from OnTargetUnloaded and through IDisposable, so an implementation can be
    /// called more than once if a caller also disposes explicitly.
    /// </summary>
    protected abstract void Dispose();
    /// <summary>
    /// The property name comes from the resource table. The default is null, and every change runs
    /// OnTargetPropertyChanged.
    /// </summary>
    public static readonly DependencyProperty TargetProperty = DependencyProperty.Register(ResourceStringTable.GetString(105075691), typeof(FrameworkElement), typeof(TargetedControl), new PropertyMetadata(null, OnTargetPropertyChanged));

    /// <summary>
    /// Detaching must come first: it reads the remembered element before AttachTarget(new, true)
    /// overwrites it. For example, moving Target from A to B unhooks A.Unloaded and clears the
    /// field, then hooks B.Unloaded and stores B. Setting Target to null only unhooks, because
    /// AttachTarget returns early on a null target.
    /// </summary>
    private static void OnTargetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((TargetedControl)d).AttachTarget(((TargetedControl)d).GetAttachedElement(), false);
        ((TargetedControl)d).AttachTarget((FrameworkElement)e.NewValue, true);
    }

    /// <summary>
    /// Hidden from designer serialization, so the designer writes no value for it. It remains
    /// bindable like any dependency property.
    /// </summary>
    [Bindable(true), Category("Layout"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FrameworkElement Target { get { return (FrameworkElement)GetValue(TargetProperty); } set { SetValue(TargetProperty, value); } }
    /// <summary>
    /// Setting this on an element hands that element to the given instance through
    /// OnInstancePropertyChanged.
    /// </summary>
    public static readonly DependencyProperty InstanceProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105075700), typeof(TargetedControl), typeof(TargetedControl), new PropertyMetadata(null, OnInstancePropertyChanged));
    /// <summary>
    /// Ignores hosts that are not FrameworkElement and new values that are null. Clearing the
    /// attached value therefore leaves the instance's Target and Unloaded hook unchanged.
    /// </summary>
    private static void OnInstancePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var target = d as FrameworkElement;
        if (target == null) return;
        var instance = e.NewValue as TargetedControl;
        if (instance == null) return;
        instance.OnAttached(target);
    }

    /// <summary>
    /// Goes through the Target dependency property so its change callback does the unhook and hook
    /// work. An override that skips the base call skips that work too.
    /// </summary>
    protected virtual void OnAttached(FrameworkElement target)
    {
        Target = target;
    }

    public static void SetInstance(DependencyObject element, TargetedControl value)
    {
        element.SetValue(InstanceProperty, value);
    }

    public static TargetedControl GetInstance(DependencyObject element)
    {
        return (TargetedControl)element.GetValue(InstanceProperty);
    }

    /// <summary>
    /// A boolean attached flag defaulting to false, stored through the boxed values from
    /// DefaultValues.
    /// </summary>
    public static readonly DependencyProperty IsInstanceProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105075463), typeof(bool), typeof(TargetedControl), new PropertyMetadata(DefaultValues.BoxedFalse));

    public static void SetIsInstance(DependencyObject element, bool value)
    {
        element.SetValue(IsInstanceProperty, DefaultValues.Box(value));
    }

    public static bool GetIsInstance(DependencyObject element)
    {
        return (bool)element.GetValue(IsInstanceProperty);
    }

    /// <summary>
    /// With isElement false, it removes the Unloaded handler and forgets the element. With true, it
    /// adds the handler and remembers the element. A null target returns before either branch,
    /// leaving the remembered element as it was.
    /// </summary>
    protected virtual void AttachTarget(FrameworkElement target, bool isElement)
    {
        if (target == null) return;
        if (!isElement)
        {
            target.Unloaded -= OnTargetUnloaded;
            SetAttachedElement(null);
            return;
        }

        target.Unloaded += OnTargetUnloaded;
        SetAttachedElement(target);
    }
    /// <summary>
    /// Unhooks first so a later Unloaded from the same element does not dispose again, then
    /// disposes. The remembered element is not cleared here, so a later Target change unhooks it
    /// once more. That second removal does nothing, because the handler is no longer subscribed.
    /// </summary>
    private void OnTargetUnloaded(object sender, RoutedEventArgs e)
    {
        var target = sender as FrameworkElement;
        if (target == null) return;
        target.Unloaded -= OnTargetUnloaded;
        Dispose();
    }

    /// <summary>
    /// The explicit implementation lets outside code dispose through IDisposable while the class's
    /// own Dispose stays protected.
    /// </summary>
    void IDisposable.Dispose()
    {
        Dispose();
    }
}
