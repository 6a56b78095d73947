/// <summary>
/// Chooses whether a binding resolves against an element or its data context.
/// </summary>
public enum BindingSourceKind
{
    Element,

    DataContext
}
