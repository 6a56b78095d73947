/*
 * Tracks the object that a name refers to within an element's name scope and raises TargetChanged
 * when that object changes. Setting Name or Element calls Resolve. If the element is not loaded
 * yet, Resolve subscribes to Loaded and waits. Once the element is loaded, Resolve looks up the
 * name from the scope root and stores the result; with no name, Target is the element itself. The
 * old target is captured before each change, so the event fires only when the target really
 * differs.
 */
using App;
using System;
using System.Windows;

internal sealed class ElementNameResolver
{
    private string? name;
    private FrameworkElement? element;
    private bool isResolved;
    private bool isWaitingForLoad;
    private DependencyObject? resolvedObject;

    /// <summary>
    /// The event arguments carry the old and the new target.
    /// </summary>
    public event EventHandler<ChangeEventArgs>? TargetChanged;

    private FrameworkElement? FindNameScopeOwner()
    {
        // Returns null for a missing or unloaded element, so the name lookup then finds nothing.
        if (Element == null || !ElementHelper.IsElementLoaded(Element))
        {
            return null;
        }

        return GetNameScopeRoot(Element);
    }

    private bool IsResolved
    {
        get
        {
            return isResolved;
        }
        set
        {
            isResolved = value;
        }
    }

    public string? Name
    {
        get
        {
            return name;
        }
        set
        {
            DependencyObject? oldTarget = Target;
            name = value;
            Resolve(oldTarget);
        }
    }

    public FrameworkElement? Element
    {
        get
        {
            return element;
        }
        set
        {
            FrameworkElement? oldElement = Element;
            element = value;
            OnElementChanged(oldElement);
        }
    }

    public DependencyObject? Target
    {
        get
        {
            // With an empty name the target is the element itself, but only after a resolve pass
            // has completed.
            if (string.IsNullOrEmpty(Name) && IsResolved)
            {
                return Element;
            }

            return ResolvedObject;
        }
    }

    private bool IsWaitingForLoad
    {
        get
        {
            return isWaitingForLoad;
        }
        set
        {
            isWaitingForLoad = value;
        }
    }

    private DependencyObject? ResolvedObject
    {
        get
        {
            return resolvedObject;
        }
        set
        {
            resolvedObject = value;
        }
    }

    private FrameworkElement GetNameScopeRoot(FrameworkElement frameworkElement)
    {
        // Uses the parent as the scope root only when the parent's FindName can see the name;
        // otherwise uses the element itself.
        if (!ParentDefinesName(frameworkElement))
        {
            return frameworkElement;
        }

        return frameworkElement.Parent as FrameworkElement ?? frameworkElement;
    }

    private bool ParentDefinesName(FrameworkElement frameworkElement)
    {
        FrameworkElement? parent = frameworkElement.Parent as FrameworkElement;
        if (parent == null)
        {
            return false;
        }

        return parent.FindName(Name) != null;
    }

    private void OnElementChanged(FrameworkElement? oldElement)
    {
        // A pending Loaded subscription belongs to the old element, so it is removed from that
        // element before resolving against the new one.
        if (IsWaitingForLoad)
        {
            oldElement!.Loaded -= OnElementLoaded;
            IsWaitingForLoad = false;
        }

        // Resets resolution, then resolves against the new element, passing the target of the old
        // element as the old value for the change check.
        DependencyObject? oldTarget = string.IsNullOrEmpty(Name) && IsResolved ? oldElement : ResolvedObject;
        IsResolved = false;
        Resolve(oldTarget);
    }

    private void OnElementLoaded(object sender, RoutedEventArgs e)
    {
        IsWaitingForLoad = false;
        // Unsubscribes so this handler runs at most once for each wait.
        Element!.Loaded -= OnElementLoaded;
        Resolve(Target);
    }

    private void RaiseTargetChanged(DependencyObject? oldTarget, DependencyObject? newTarget)
    {
        EventHandler<ChangeEventArgs>? handler = TargetChanged;
        if (handler == null)
        {
            return;
        }

        handler.Invoke(this, new ChangeEventArgs(oldTarget, newTarget));
    }

    private void Resolve(DependencyObject? oldTarget)
    {
        DependencyObject? found = null;
        // Cleared first, so while the element waits for Loaded a named target reads as null.
        ResolvedObject = null;

        if (Element != null)
        {
            if (!ElementHelper.IsElementLoaded(Element))
            {
                // Returns without raising TargetChanged; the Loaded handler calls Resolve again
                // once the element loads.
                Element.Loaded -= OnElementLoaded;
                Element.Loaded += OnElementLoaded;
                IsWaitingForLoad = true;
                return;
            }

            if (!string.IsNullOrEmpty(Name))
            {
                FrameworkElement? owner = FindNameScopeOwner();
                if (owner != null)
                {
                    found = owner.FindName(Name) as DependencyObject;
                }
            }
        }

        IsResolved = true;
        ResolvedObject = found;

        // Compares with Equals, so resolving to the same object again raises no event.
        if (!Equals(oldTarget, Target))
        {
            RaiseTargetChanged(oldTarget, Target);
        }
    }
}
