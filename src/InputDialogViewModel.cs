/*
 * Backs the input dialog (InputDialogWindow): checks Text with caller-supplied functions and
 * records Ok or Cancel before invoking CloseAction.
 */
using System;
using App;

internal sealed class InputDialogViewModel : ViewModelBase, IDialog<DialogChoice>
{
    public InputDialogWindow Owner;

    private readonly string labelMessage;

    private readonly Func<string, object> valueConverter;

    private readonly Func<string, string> validator;

    private DialogChoice result;

    private Action closeAction;

    private string text = string.Empty;

    public string LabelMessage
    {
        get {
            return labelMessage;
        }
    }

    public string Text
    {
        get {
            return text;
        }
        // Ignores an unchanged value; after a change it calls OnPropertyChanged with the same resource key that
        // Validate and HasError test against, and then UpdateAllProperties.
        set {
            if (text == value)
            {
                return;
            }

            text = value;
            OnPropertyChanged(ResourceStringTable.GetString(105034629));
            UpdateAllProperties();
        }
    }

    /// <summary>
    /// Runs valueConverter on every read, so a converter that throws makes this getter throw as
    /// well.
    /// </summary>
    public object Value
    {
        get {
            return valueConverter(Text);
        }
    }

    public RelayCommand OkCommand
    {
        get {
            // A new RelayCommand is built on each read, and its CanExecute follows HasError.
            return new RelayCommand(new Action<object>(ExecuteOk), new Predicate<object>(CanExecuteOk));
        }
    }

    public RelayCommand CancelCommand
    {
        get {
            return new RelayCommand(new Action<object>(ExecuteCancel), null);
        }
    }

    public override bool HasError
    {
        get {
            // Runs the full validation on every query, so the validator and the converter both run
            // each time HasError is checked.
            return !string.IsNullOrEmpty(GetValidationError(ResourceStringTable.GetString(105034629)));
        }
    }

    public DialogChoice Result
    {
        get {
            return result;
        }
        set {
            result = value;
        }
    }

    public Action CloseAction
    {
        get {
            return closeAction;
        }
        set {
            closeAction = value;
        }
    }

    public InputDialogViewModel(string labelMessage, Func<string, object> valueConverter, Func<string, string> validator) {
        this.labelMessage = labelMessage;
        if (valueConverter == null)
        {
            throw new ArgumentNullException(ResourceStringTable.GetString(105033843));
        }

        this.valueConverter = valueConverter;
        if (validator == null)
        {
            throw new ArgumentNullException(ResourceStringTable.GetString(105033854));
        }

        this.validator = validator;
    }

    private void ExecuteOk(object parameter) {
        Result = DialogChoice.Ok;
        // With no CloseAction assigned, only Result changes and the dialog stays open;
        // ExecuteCancel behaves the same way.
        CloseAction?.Invoke();
    }

    private bool CanExecuteOk(object parameter) {
        return !HasError;
    }

    private void ExecuteCancel(object parameter) {
        Result = DialogChoice.Cancel;
        CloseAction?.Invoke();
    }

    /// <summary>
    /// Property names other than the key used for Text always validate as empty. For Text, a
    /// non-empty validator message wins. Otherwise Value is read just to run the converter, and any
    /// exception thrown by either function becomes a resource prefix followed by the exception
    /// message.
    /// </summary>
    protected override string GetValidationError(string propertyName) {
        string error;
        if (propertyName != ResourceStringTable.GetString(105034629))
        {
            return string.Empty;
        }

        try
        {
            string message = validator(Text);
            if (!string.IsNullOrEmpty(message))
            {
                error = message;
            }
            else
            {
                _ = Value;
                error = string.Empty;
            }
        }
        catch (Exception ex)
        {
            error = ResourceStringTable.GetString(105034640) + ex.Message;
        }

        return error;
    }
}
