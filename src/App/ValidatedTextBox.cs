/*
 * A text box that re-checks its text on every change and reports the outcome through IsError and
 * the error message property. Validate applies one rule, in this order: a custom checker set
 * through SetValidator; for non-empty text, the TextType with an optional pattern from
 * ValidationRules; for empty text, the required flag from ValidationRules. Even when that rule
 * passes, WPF binding validation errors can still make the result fail. State is written with
 * SetCurrentValue, so bindings on these properties stay in place.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App;

public class ValidatedTextBox : TextBox, IValidatable
{
    #region 错误提示

    /// <summary>
    /// 出错
    /// </summary>
    public static readonly DependencyProperty IsErrorProperty =
        DependencyProperty.Register(ResourceStringTable.GetString(105074030), typeof(bool), typeof(ValidatedTextBox),
            new PropertyMetadata(DefaultValues.FalseBox));

    /// <summary>
    /// 获取或设定是否出错
    /// </summary>
    public bool IsError
    {
        get => (bool)GetValue(IsErrorProperty);
        set => SetValue(IsErrorProperty, DefaultValues.Box(value));
    }

    /// <summary>
    /// 错误内容
    /// </summary>
    public static readonly DependencyProperty ErrorMessageProperty =
        DependencyProperty.Register(ResourceStringTable.GetString(105074040), typeof(string), typeof(ValidatedTextBox),
            new PropertyMetadata((object)null));

    /// <summary>
    /// 获取或设定提示内容
    /// </summary>
    public string ErrorStr
    {
        get => (string)GetValue(ErrorMessageProperty);
        set => SetValue(ErrorMessageProperty, value);
    }

    #endregion 错误提示

    #region 按约定进行验证

    /// <summary>
    /// 文本内容格式验证类型
    /// </summary>
    public static readonly DependencyProperty TextTypeProperty =
        DependencyProperty.Register(ResourceStringTable.GetString(105073803), typeof(TextValidationKind), typeof(ValidatedTextBox),
            new PropertyMetadata(TextValidationKind.Common));

    /// <summary>
    /// 获取或设定验证的类型
    /// </summary>
    public TextValidationKind TextType
    {
        get => (TextValidationKind)GetValue(TextTypeProperty);
        set => SetValue(TextTypeProperty, value);
    }

    #endregion 按约定进行验证

    #region 自定义验证函数

    /// <summary>
    /// 自定义的验证逻辑
    /// </summary>
    private Func<string, ErrorRecord<bool>> _Checker;

    /// <summary>
    /// 获取验证函数
    /// </summary>
    public Func<string, ErrorRecord<bool>> GetValidator()
    {
        return this._Checker;
    }

    /// <summary>
    /// 设定验证函数
    /// </summary>
    public void SetValidator(Func<string, ErrorRecord<bool>> checker)
    {
        // A null checker makes Validate fall back to the type, pattern and required rules. A
        // non-null checker replaces all of them, including the required check on empty text.
        this._Checker = checker;
    }

    #endregion 自定义验证函数

    public static readonly DependencyProperty ShowClearButtonProperty =
        DependencyProperty.Register(ResourceStringTable.GetString(105073818), typeof(bool), typeof(ValidatedTextBox),
            new PropertyMetadata(DefaultValues.FalseBox));

    /// <summary>
    /// 获取或设定是否显示清除按钮
    /// </summary>
    public bool ShowClearButton
    {
        get => (bool)GetValue(ShowClearButtonProperty);
        set => SetValue(ShowClearButtonProperty, DefaultValues.Box(value));
    }

    /// <summary>
    /// Clears the text only when the box is editable. SetCurrentValue keeps any Text binding, and
    /// the resulting text change runs Validate again.
    /// </summary>
    private void OnClearButtonClick(object D, ExecutedRoutedEventArgs E)
    {
        if (!IsReadOnly) {
            SetCurrentValue(System.Windows.Controls.TextBox.TextProperty, string.Empty);
        }
    }

    #region 重载

    protected override void OnTextChanged(TextChangedEventArgs E)
    {
        base.OnTextChanged(E);
        // Validation runs after the base handler on every edit, so the error state follows the
        // current text, including text emptied by the clear handler.
        Validate();
    }

    #endregion 重载

    #region 验证

    /// <summary>
    /// 验证输入的内容是否符合要求
    /// </summary>
    /// <returns>true false不符合要求</returns>
    public virtual bool Validate()
    {
        ErrorRecord<bool> result;
        bool hasError;
        // The custom checker gets the raw text, even when it is empty, and its result is used as
        // is.
        if (GetValidator() != null) {
            result = GetValidator()(Text);
        }
        else if (!string.IsNullOrEmpty(Text)) {
            // A TextType of zero accepts any non-empty text. Otherwise a pattern from
            // ValidationRules takes priority over the TextType's own pattern, and both failures
            // give the same message.
            if (TextType != 0) {
                string pattern = ValidationRules.GetRegexPattern(this);
                result = string.IsNullOrEmpty(pattern)
                    ? (StringExtensions.MatchesEnumPattern(this.Text, this.TextType)
                        ? ResultFactory.Success(string.Empty)
                        : ResultFactory.Failure(ResourceStringTable.GetString(105085726)))
                    : (StringExtensions.MatchesPattern(this.Text, pattern) ? ResultFactory.Success(string.Empty) : ResultFactory.Failure(ResourceStringTable.GetString(105085726)));
            }
            else {
                result = ResultFactory.Success(string.Empty);
            }
        }
        else if (ValidationRules.GetNecessary(this)) {
            // Empty text fails only when ValidationRules marks the box as required. Empty text
            // that is not required passes.
            result = ResultFactory.Failure(ResourceStringTable.GetString(105073680));
        }
        else {
            result = ResultFactory.Success(string.Empty);
        }

        hasError = !result.GetValue();
        if (hasError) {
            SetCurrentValue(IsErrorProperty, DefaultValues.TrueBox);
            SetCurrentValue(ErrorMessageProperty, result.Message);
        }
        else {
            // Here the rules passed, but an existing binding validation error still makes the
            // result false. Its first error becomes the message, and IsError is left as it was.
            hasError = Validation.GetHasError(this);
            if (hasError) {
                SetCurrentValue(ErrorMessageProperty, Validation.GetErrors(this)[0].ErrorContent?.ToString());
            }
            else {
                SetCurrentValue(IsErrorProperty, DefaultValues.FalseBox);
                SetCurrentValue(ErrorMessageProperty, null);
            }
        }
        // True only when both the rule check and binding validation pass.
        return !hasError;
    }

    #endregion 验证
}
