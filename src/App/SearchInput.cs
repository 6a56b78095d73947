/*
 * A search box: a TextBox that raises Search with its text when Enter is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public class SearchInput : TextBox
    {
        public static readonly RoutedEvent SearchEvent = EventManager.RegisterRoutedEvent(nameof(Search), RoutingStrategy.Bubble, typeof(EventHandler<ValueEventArgs<string>>), typeof(SearchInput));

        public event EventHandler<ValueEventArgs<string>> Search
        {
            add => AddHandler(SearchEvent, value);
            remove => RemoveHandler(SearchEvent, value);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var args = new ValueEventArgs<string>(SearchEvent, this);
                args.SetValue(Text);
                RaiseEvent(args);
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
