namespace App.Controls
{
    public sealed partial class NumberSetting
    {
        /// <summary>
        /// Takes the text the user typed (the command's parameter) as the new Value when Validate
        /// accepts it: a number within Minimum and Maximum. Other text leaves Value as it is.
        /// </summary>
        private void ChangeValue(object parameter)
        {
            string text = parameter as string ?? parameter?.ToString();
            if (text == null || Validate(text) != null)
                return;
            Value = (float)NumberParser.Parse(text, out _);
        }
    }
}
