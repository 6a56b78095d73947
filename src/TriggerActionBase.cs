using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls.Primitives;

/// <summary>
/// Attaches to at most one object, whose type must match the type given at construction, and runs
/// Invoke only while IsEnabled is true. Field access goes through Freezable's read and write
/// preambles, so the thread and frozen-state checks and change notification apply.
/// </summary>
[ServiceAttribute(typeof(UIElement), typeof(App.TriggerEvents), "MouseLeftButtonDown")]
[ServiceAttribute(typeof(ButtonBase), typeof(App.TriggerEvents), "Click")]
public abstract class TriggerActionBase : System.Windows.Media.Animation.Animatable, AttachedHost
{
	public static readonly System.Windows.DependencyProperty IsEnabledProperty;

	private readonly Type associatedType;

	private System.Windows.DependencyObject associatedObject;

	private bool isHosted;

	public bool IsEnabled
	{
		get
		{
			return (bool)GetValue(IsEnabledProperty);
		}
		set
		{
			SetValue(IsEnabledProperty, value);
		}
	}

	protected abstract void Invoke(object parameter);

	internal TriggerActionBase(Type type)
	{
		associatedType = type;
	}

	protected System.Windows.DependencyObject GetAssociatedObject()
	{
		base.ReadPreamble();
		return associatedObject;
	}

	protected virtual Type GetAssociatedObjectTypeConstraint()
	{
		base.ReadPreamble();
		return associatedType;
	}

	internal bool IsHosted()
	{
		base.ReadPreamble();
		return isHosted;
	}

	internal void SetHosted(bool value)
	{
		base.WritePreamble();
		isHosted = value;
		WritePostscript();
	}

	/// <summary>
	/// Re-attaching the current object does nothing. Attaching while another object is held throws,
	/// and so does a non-null target of the wrong type; null passes the type check. OnAttached runs
	/// after the field is set, so overrides can read the object.
	/// </summary>
	public void Attach(System.Windows.DependencyObject target)
	{
		if (object.Equals(target, GetAssociatedObject()))
		{
			return;
		}
		if (GetAssociatedObject() != null)
		{
			throw new InvalidOperationException(ResourceText2.Message03());
		}
		if (target != null && !GetAssociatedObjectTypeConstraint().IsInstanceOfType(target))
		{
			throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, ResourceText2.Message12(), GetType().Name, target.GetType().Name, GetAssociatedObjectTypeConstraint().Name));
		}
		base.WritePreamble();
		associatedObject = target;
		WritePostscript();
		OnAttached();
	}

	public void Detach()
	{
		// Runs before the field is cleared so overrides still see the object being released.
		OnDetaching();
		base.WritePreamble();
		associatedObject = null;
		WritePostscript();
	}

	System.Windows.DependencyObject AttachedHost.GetAssociatedObject()
	{
		return GetAssociatedObject();
	}

	internal void CallInvoke(object parameter)
	{
		if (IsEnabled)
		{
			Invoke(parameter);
		}
	}

	/// <summary>
	/// Freezable cloning needs a new instance of the concrete type, and Activator.CreateInstance
	/// throws unless that type has a public parameterless constructor.
	/// </summary>
	protected override System.Windows.Freezable CreateInstanceCore()
	{
		return (System.Windows.Freezable)Activator.CreateInstance(GetType());
	}

	protected virtual void OnAttached()
	{
	}

	protected virtual void OnDetaching()
	{
	}

	static TriggerActionBase()
	{
		IsEnabledProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105026210), typeof(bool), typeof(TriggerActionBase), new System.Windows.FrameworkPropertyMetadata(DefaultValues.IsEnabledDefault));
	}
}
