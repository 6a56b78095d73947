/*
 * Keeps a process-wide map from gesture text to KeyBinding and runs the bound command when
 * InputHub reports a key. The static constructor registers the attached Host and KeyBindings
 * properties and subscribes OnKeyEvent. The map is filled either by LoadBindings or from the
 * KeyBindings collection of an element whose Host changed, with collection changes rebuilding it
 * and calling InputHub.InstallHook. Gesture text is the key name alone, or the modifier flags'
 * text, a separator and the key name, built the same way for registering and for lookup.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;

public sealed class KeyBindingRegistry
{
	/// <summary>
	/// The collection the map was last built from; OnHostChanged moves the CollectionChanged
	/// subscription to whichever collection replaces it.
	/// </summary>
	private static ObservableCollection<KeyBinding>? bindings;

	private static readonly Dictionary<string, KeyBinding> gestures;

	public static readonly DependencyProperty HostProperty;

	public static readonly DependencyProperty KeyBindingsProperty;

	static KeyBindingRegistry()
	{
		gestures = new Dictionary<string, KeyBinding>();
		HostProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105057638), typeof(bool), typeof(KeyBindingRegistry), new PropertyMetadata(false, OnHostChanged));
		// The default collection is one instance, shared by every element that never sets its own.
		KeyBindingsProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105057645), typeof(ObservableCollection<KeyBinding>), typeof(KeyBindingRegistry), new PropertyMetadata(new ObservableCollection<KeyBinding>()));
		InputHub.AddKeyPressedHandler(OnKeyEvent);
	}

	private static void OnKeyEvent(object? sender, KeyEventInfo e)
	{
		HandleKey(e.Key);
	}

	private static void HandleKey(Key key)
	{
		if (!IsModifierKey(key))
		{
			// Modifiers are read when the key arrives, and several held together give the enum's
			// combined flag text, which matches what RegisterBindings builds.
			ModifierKeys modifiers = Keyboard.Modifiers;
			ExecuteGesture((modifiers == ModifierKeys.None) ? key.ToString() : (modifiers.ToString() + ResourceStringTable.GetString(105045959) + key.ToString()));
		}
	}

	private static void ExecuteGesture(string gesture)
	{
		if (string.IsNullOrEmpty(gesture))
		{
			return;
		}
		if (gestures.ContainsKey(gesture))
		{
			KeyBinding keyBinding = gestures[gesture];
			ICommand command = keyBinding.Command;
			// A binding with no command, or whose CanExecute returns false, does nothing.
			if (command != null && command.CanExecute(keyBinding.CommandParameter))
			{
				command.Execute(keyBinding.CommandParameter);
			}
		}
	}

	private static bool IsModifierKey(Key key)
	{
		return key == Key.LeftCtrl || key == Key.LeftAlt || key == Key.LeftShift || key == Key.LWin || key == Key.RightCtrl || key == Key.RightAlt || key == Key.RightShift || key == Key.RWin;
	}

	public static void LoadBindings(List<KeyBinding>? list)
	{
		// The map is cleared even when the list is null or empty, and in those cases
		// InputHub.InstallHook isn't called.
		gestures.Clear();
		if (list == null)
		{
			return;
		}
		bindings = new ObservableCollection<KeyBinding>(list);
		if (bindings.Count == 0)
		{
			return;
		}
		RegisterBindings(bindings);
		InputHub.InstallHook();
	}

	private static void RegisterBindings(IEnumerable<KeyBinding> items)
	{
		foreach (KeyBinding item in items)
		{
			// Key.None entries are skipped, and a later binding with the same gesture replaces an
			// earlier one.
			if (item.Key == Key.None)
			{
				continue;
			}
			if (item.Modifiers == ModifierKeys.None)
			{
				Dictionary<string, KeyBinding> obj = gestures;
				Key key = item.Key;
				obj[key.ToString()] = item;
			}
			else
			{
				string text = item.Modifiers.ToString();
				string text2 = ResourceStringTable.GetString(105045959);
				Key key = item.Key;
				string key2 = text + text2 + key;
				gestures[key2] = item;
			}
		}
	}

	private static void OnHostChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (DesignModeCache.IsInDesignMode())
		{
			return;
		}
		if (bindings != null)
		{
			bindings.CollectionChanged -= OnBindingsChanged;
		}
		// Takes the collection of whichever element last changed Host, whatever the new value; the
		// map is rebuilt only on that collection's next change.
		bindings = GetKeyBindings(d);
		if (bindings != null)
		{
			bindings.CollectionChanged += OnBindingsChanged;
		}
	}

	private static void OnBindingsChanged(object? sender, NotifyCollectionChangedEventArgs? e)
	{
		gestures.Clear();
		if (bindings != null)
		{
			RegisterBindings(bindings);
		}
		InputHub.InstallHook();
	}

	public static void SetHost(DependencyObject element, bool value)
	{
		element.SetValue(HostProperty, value);
	}

	public static bool GetHost(DependencyObject element)
	{
		return (bool)element.GetValue(HostProperty);
	}

	public static void SetKeyBindings(DependencyObject element, ObservableCollection<KeyBinding> value)
	{
		element.SetValue(KeyBindingsProperty, value);
	}

	public static ObservableCollection<KeyBinding>? GetKeyBindings(DependencyObject element)
	{
		return (ObservableCollection<KeyBinding>?)element.GetValue(KeyBindingsProperty);
	}
}
