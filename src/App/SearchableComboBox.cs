/*
 * Supplies WPF binding converters, a searchable combo box and a toast window. The combo box keeps
 * its template's search text box, its own Text and the CustomSearchText property in step, and it
 * uses three flags to tell user typing from text the code writes itself. Typing clears the
 * selection and opens the drop-down. Up and Down move the selection and wrap around at the ends. A
 * mouse pick writes the item's text into the box and raises a synthetic Enter key press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// Multi ValueConverter for binding Visibility of templated controls by boolean values
    /// </summary>
    public sealed class MultiBooleanAndTextBoxVisibility : IMultiValueConverter
    {
        /// <summary>
        /// Used to determine if visibility of a control should be shown and enforce only boolean comparisons
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null array gives Collapsed. An empty array passes the loop and gives All over no
            // items, which is Visible.
            if (values == null)
                return false.BooleanToVisibility();
            List<bool> boolList = new List<bool>();
            foreach(var value in values)
                if (value is bool boolVal)
                    boolList.Add(boolVal);
                else
                    return false.BooleanToVisibility(); // Return Collapsed when another value than a boolean are return from bindings.

            return boolList.All(and => and).BooleanToVisibility();

        }

        /// <summary>
        /// Only one-way bindings are supported, because converting back always throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// Custom ValueConverter used to determine if an object is not null
    /// </summary>
    public sealed class NotNullToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-null value gives true, including an empty string or zero.
            return value != null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    
    /// <summary>
    /// A combo box with a search text box in its template.
    /// </summary>
    [TemplatePart(Name = "PART_SearchTextBox", Type = typeof(TextBox))]
    public sealed class SearchableComboBox : ComboBox
    {
        /// <summary>
        /// Set to true just before the code changes the text box itself, so that the next
        /// CallOnTextChanged returns early instead of treating the change as user typing.
        /// </summary>
        private bool _validateCustomTextValue = false;
        /// <summary>
        /// Set by CallOnTextChanged before it writes CustomSearchText, so that the change callback
        /// skips writing the same text back into the box. Writing it back would move the caret
        /// while the user types.
        /// </summary>
        private bool _customTextValueChanged = false;
        private TextBox _box = null;
        private object _selectedItem;
        /// <summary>
        /// True only between a left mouse press and the next selection change, so
        /// OnSelectionChanged can tell a mouse pick from keyboard navigation.
        /// </summary>
        bool selectionChanged;

        /// <summary>
        /// The property is registered under the name CustomSearchText and binds two-way by default,
        /// so typed text flows back to the bound source.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty =
          DependencyProperty.Register("CustomSearchText", typeof(string), typeof(SearchableComboBox),
          new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboSearchBox = ((SearchableComboBox)d);
            comboSearchBox.UpdateTextBoxAndText(comboSearchBox.CustomSearchText);
            
        }

        private void UpdateTextBoxAndText(string value)
        {
            // Update when search text value is updated.
            if (_customTextValueChanged)
            {
                // The change came from typing in the box, so the box already holds the text; the
                // flag is consumed and nothing is written.
                _customTextValueChanged = false;
            }
            else if (_box != null)
            {
                _box.Text = value;
                // Places the caret after the last character so further typing appends.
                _box.CaretIndex = _box.Text.Length;
            }
        }

        public string CustomSearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            // Unhooks the old template's box first, so that applying a template again does not
            // leave two handlers on it.
            if (_box != null) // Remove event handlers if updating from template
            {
                _box.PreviewKeyDown -= OnKeyDown;
                _box.TextChanged -= OnTextChanged;
            }
            base.OnApplyTemplate();
            _box = GetTemplateChild("PART_SearchTextBox") as TextBox;
            if (_box != null) // Check that the template has the PART_SearchTextBox from base implementation to subscribe events
            {
                _box.PreviewKeyDown += OnKeyDown;
                _box.TextChanged += OnTextChanged;
            }

            // Restores the remembered selection's text into the new box, since the template
            // replaced the box that held it.
            SetTextBoxValue(_selectedItem);
        }

        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            selectionChanged = true;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // The selected item is always remembered. Its text is pushed into the box only when a
            // mouse press came first; keyboard moves return early here.
            if (e.AddedItems.Count > 0)
            {
                _selectedItem = e.AddedItems[0];
                // fires after On PreviewMouseButtonDown
                if (!selectionChanged)
                    return;
                selectionChanged = false;

                SetTextBoxValue(_selectedItem);
                // A synthetic Enter KeyDown is raised on this control, so that handlers listening
                // for Enter react to a mouse pick as well.
                RaiseEvent(
                    new KeyEventArgs(System.Windows.Input.Keyboard.PrimaryDevice,
                        System.Windows.PresentationSource.FromVisual(this), 0, System.Windows.Input.Key.Enter)
                    {
                        RoutedEvent = System.Windows.Input.Keyboard.KeyDownEvent //only this RoutedEvent is important to us
                    });
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Every item gets wrapped in a ComboBoxItem. SelectedOnKeyDown checks for this
            // container type before it selects an index.
            return item is ComboBoxItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ComboBoxItem();
        }

        #region Event Handling
        private void CallOnTextChanged()
        {
            if (_validateCustomTextValue)
            {
                _validateCustomTextValue = false;
                return;
            }

            // The selection is cleared after the flag check, so a programmatic text change keeps
            // the selection.
            _selectedItem = null;
            SelectedIndex = -1;

            // Typed text is copied into Text and then into CustomSearchText. The flag is set
            // between the two writes, when the value differs, so the callback does not touch the box.
            Text = _box.Text;
            _customTextValueChanged = CustomSearchText != _box.Text;
            CustomSearchText = _box.Text;
            if (!string.IsNullOrEmpty(Text))
            {
                if (_box.IsFocused)
                {
                    SetCurrentValue(IsDropDownOpenProperty, DefaultValues.BoxedTrue);
                }
            }
            else
            {
                // When the text is emptied, the drop-down closes and the focus stays in the box
                // for more typing.
                SetCurrentValue(IsDropDownOpenProperty, DefaultValues.BoxedFalse);
                _box.Focus();
            }
        }

        /// <summary>
        /// Event handler for when text is changed in search combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            CallOnTextChanged();
        }
       

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Up)
            {
                // Moves the selection up
                selectionChanged = false;
                // Wraps to the last item. With 5 items, index 0 gives -1 and moves to 4. With no
                // selection, -1 gives -2 and also moves to 4.
                var idx = SelectedIndex - 1;
                if (idx < 0)
                {
                    idx = Items.Count - 1;
                }

                SelectedOnKeyDown(idx);
                return;
            }
            else if (e.Key == System.Windows.Input.Key.Down)
            {
                // Moves the selection down
                selectionChanged = false;
                var idx = SelectedIndex + 1;
                // Wraps to the first item. With 5 items, index 4 gives 5, which is at least 5, so
                // it moves to 0.
                if (idx >= Items.Count)
                {
                    
                    idx = 0;
                }

                SelectedOnKeyDown(idx);
                return;
            }
            else if (e.Key == System.Windows.Input.Key.Enter)
            {
                selectionChanged = false;
                if (SelectedIndex != -1)
                {
                    SelectedOnKeyDown(SelectedIndex);
                }

                // Enter always closes the drop-down and returns the focus to the box. When nothing
                // is selected, the key is marked handled so it goes no further.
                SetCurrentValue(IsDropDownOpenProperty, DefaultValues.BoxedFalse);
                _box.Focus();
                if (this.SelectedIndex == -1)
                    e.Handled = true;
            }

            // Any other key clears the flag, so the next text change counts as typing.
            _validateCustomTextValue = false;
        }

        private void SelectedOnKeyDown(int index)
        {
            if (_box == null)
                return;
            // Set before selecting, so the text change that the selection may cause is not treated
            // as typing.
            _validateCustomTextValue = true;
            // ContainerFromIndex gives null for an index without a generated container, for
            // example in an empty list, so nothing is selected then.
            if (this.ItemContainerGenerator.ContainerFromIndex(index) is ComboBoxItem)
            {
                SelectedIndex = index;
            }
        }

        private void SetTextBoxValue(object obj)
        {
            
            if (_box == null)
                return;
            // The flag is set again before Text is assigned and cleared at the end, so that only
            // the text changes made inside this method are skipped as typing.
            this._validateCustomTextValue = true;
            UpdateTextBoxAndText(TextSearchHelper.GetBindingText(obj, DisplayMemberPath));
            _validateCustomTextValue = true;
            Text = _box.Text;
            _validateCustomTextValue = false;
        }
        #endregion

    }
    /// <summary>
    /// Combines boolean values in a multibinding scenario, used mostly in the context of comparing a selected value
    /// from a <see cref="ComboBox"/> and a list from ViewModel
    /// </summary>
    public sealed class AllTrueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Will return false when any element is not a boolean, otherwise true only when all elements are true;
        /// this is restricive in nature and should not be used when other types outside of boolean should be evaluated
        /// </summary>
        /// <param name="values">A list of boolean <see cref="MultiBinding"/> values</param>
        /// <param name="targetType">Type cast to</param>
        /// <param name="parameter">Param object passed to the casted type</param>
        /// <param name="culture">The CultureInfo of the type</param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // As in the visibility converter, null gives false and an empty array gives true, but
            // the result stays a boxed bool.
            if (values == null)
                return DefaultValues.BoxedFalse;
            List<bool> boolList = new List<bool>();
            foreach (var value in values)
                if (value is bool boolVal)
                    boolList.Add(boolVal);
                else
                    return DefaultValues.BoxedFalse; // Return false when another value than a boolean are return from bindings.

            return DefaultValues.Box(boolList.All(and => and));

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
