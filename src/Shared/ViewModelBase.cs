/*
 * The one base of the program's view models: it raises PropertyChanged and answers WPF's
 * IDataErrorInfo through GetValidationError. Base2 and ObservableBase are the same
 * base under other names in parts of the program.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;

public abstract class ViewModelBase : INotifyPropertyChanged, IDataErrorInfo
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>An empty name tells bindings that every property may have changed.</summary>
    protected void UpdateAllProperties()
    {
        OnPropertyChanged(string.Empty);
    }

    protected void UpdateErrors()
    {
        OnPropertyChanged(nameof(HasError));
    }

    /// <summary>The error text for one property; empty when it is valid.</summary>
    protected virtual string GetValidationError(string propertyName)
    {
        return string.Empty;
    }

    [JsonIgnore]
    public virtual bool HasError => false;

    string IDataErrorInfo.Error => string.Empty;

    string IDataErrorInfo.this[string columnName] => GetValidationError(columnName);
}
