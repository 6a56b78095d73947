/*
 * A borderless dialog window that shows either a message string or a hosted FrameworkElement, and
 * closes through three routed commands from ShellCommands. ShowMessage builds a modal message box
 * and sets _ok, which lets the OK and cancel handlers set DialogResult; ShowMessage then returns
 * that result. ShowModeless and ShowDialogFor can open the window hidden and chromeless instead,
 * and OnLoaded then positions it from the given element through WindowPlacement and makes it
 * visible. An element passed to SetContentElement is placed into PART_MainBorder when the template
 * is applied.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System;
using System.Windows.Threading;

namespace App;

[TemplatePart(Name = "PART_MainBorder", Type = typeof(Border))]
[TemplatePart(Name = "PART_TitleBlock", Type = typeof(TextBlock))]
public sealed class MessageWindow2 : Window
{
    private Border? _mainBorder;
    private TextBlock? _titleBlock;
    /// <summary>
    /// Element the window is positioned from when it is opened without moving; only OnLoaded reads
    /// it.
    /// </summary>
    private FrameworkElement? _frameworkElement;
    /// <summary>
    /// True only for windows created by ShowMessage. It gates every DialogResult assignment,
    /// because WPF rejects DialogResult on a window that was not opened with ShowDialog.
    /// </summary>
    private bool _ok;
    private FrameworkElement? _contentElement;

    public MessageWindow2()
    {
        // ShellCommand12 closes without setting DialogResult, so ShowDialog returns null for it.
        // ShellCommand14 reports OK and ShellCommand13 reports cancel.
        CommandBindings.Add(new CommandBinding(ShellCommands.ShellCommand12, OnOk));
        CommandBindings.Add(new CommandBinding(ShellCommands.ShellCommand14, OnOK));
        CommandBindings.Add(new CommandBinding(ShellCommands.ShellCommand13, (_, _) =>
        {
            if (_ok)
            {
                DialogResult = false;
            }

            Close();
        }));
        Closing += OnClosing;
        Loaded += OnLoaded;
        
        // Owner defaults to the application's main window. Any exception from this assignment is
        // swallowed, and the window is left without an owner.
        try
        {
            Owner = Application.Current.MainWindow;
        }
        catch
        {
            // ignored
        }
    }
    

    public MessageWindow2(Window owner) : this()
    {
        Owner = owner;
    }

    internal static readonly DependencyProperty MessageTextProperty = DependencyProperty.Register(nameof(ContentStr), typeof(string), typeof(MessageWindow2), new PropertyMetadata(default(string)));

    /// <summary>
    /// タイトルバーを表示するか
    /// </summary>
    public static readonly DependencyProperty ShowTitleProperty = DependencyProperty.Register(nameof(ShowTitle), typeof(bool), typeof(MessageWindow2), new PropertyMetadata(DefaultValues.True));

    /// <summary>
    /// キャンセルボタンを表示するか
    /// </summary>
    public static readonly DependencyProperty ShowCancelProperty = DependencyProperty.Register(nameof(ShowCancel), typeof(bool), typeof(MessageWindow2), new PropertyMetadata(DefaultValues.False));

    /// <summary>
    /// ウィンドウの枠を表示するか
    /// </summary>
    public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register(nameof(ShowBorder), typeof(bool), typeof(MessageWindow2), new PropertyMetadata(DefaultValues.False));
    
    /// <inheritdoc/>
    public override void OnApplyTemplate()
    {
        // Detaches the drag handler from the previous title block, so applying the template again
        // does not leave it attached to a stale element.
        if (_titleBlock != null)
            _titleBlock.MouseLeftButtonDown -= OnMouseLeftButtonDown;
        
        base.OnApplyTemplate();
        _mainBorder = GetTemplateChild(@"PART_MainBorder") as Border;
        _titleBlock = GetTemplateChild(@"PART_TitleBlock") as TextBlock;
        
        if (_titleBlock != null)
            _titleBlock.MouseLeftButtonDown += OnMouseLeftButtonDown;
        
        // Content set before the template is applied replaces whatever the main border held. This
        // method does not place content that is set later.
        if (GetContentElement() != null)
        {
            _mainBorder!.Child = GetContentElement();
        }
    }

    /// <summary>
    /// ウィンドウのメッセージ
    /// </summary>
    internal string ContentStr
    {
        get => (string)GetValue(MessageTextProperty);
        set => SetValue(MessageTextProperty, value);
    }

    private bool DialogResultOk() => _ok;
    private void SetDialogResultOk(bool value) => _ok = value;

    private void OnOk(object sender, RoutedEventArgs e)
    {
        Close();
    }

    public FrameworkElement? GetContentElement()
    {
        return _contentElement;
    }

    public void SetContentElement(FrameworkElement? element)
    {
        _contentElement = element;
    }

    /// <summary>
    /// タイトルバーを表示するか
    /// </summary>
    public bool ShowTitle
    {
        get => (bool)GetValue(ShowTitleProperty);
        set => SetValue(ShowTitleProperty, DefaultValues.Box(value));
    }

    /// <summary>
    /// キャンセルボタンを表示するか
    /// </summary>
    public bool ShowCancel
    {
        get => (bool)GetValue(ShowCancelProperty);
        set => SetValue(ShowCancelProperty, DefaultValues.Box(value));
    }
    
    /// <summary>
    /// ウィンドウの枠を表示するか
    /// </summary>
    public bool ShowBorder
    {
        get => (bool)GetValue(ShowBorderProperty);
        set => SetValue(ShowBorderProperty, DefaultValues.Box(value));
    }

    private void OnMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // DragMove is only valid while the left button is held down, hence the check.
        if (e.LeftButton == MouseButtonState.Pressed)
            DragMove();
    }
    
    public void ShowModeless(FrameworkElement element, bool needMove)
    {
        // Without moving, the window starts invisible and chromeless so that OnLoaded can position
        // it before it appears. These settings come before Show because WPF does not allow
        // AllowsTransparency to change once the window is shown.
        if (!needMove)
        {
            Opacity = 0;
            AllowsTransparency = true;
            WindowStyle = WindowStyle.None;
            ShowTitle = false;
            MinWidth = 0;
            MinHeight = 0;
        }
        
        // Both values must be set before Show, because the Loaded handler reads them.
        _move = needMove;
        _frameworkElement = element;
        Show();
    }
    
    public void ShowDialogFor(FrameworkElement element, bool needMove)
    {
        if (!needMove)
        {
            Opacity = 0;
            AllowsTransparency = true;
            WindowStyle = WindowStyle.None;
            ShowTitle = false;
            MinWidth = 0;
            MinHeight = 0;
        }
        
        _move = needMove;
        _frameworkElement = element;
        ShowDialog();
    }
    
    public void ShowAt(Window origin, Point diff)
    {
        // Offsets are relative to the origin window's top-left corner. For example, an origin Left
        // of 100 with diff.X of 20 gives Left 120.
        Left = origin.Left + diff.X;
        Top = origin.Top + diff.Y;
        Show();
    }



    /// <summary>
    /// 確認ダイアログを表示します
    /// </summary>
    /// <param name="message">ダイアログのメッセージ</param>
    /// <param name="title">ダイアログのタイトル</param>
    /// <param name="cancelButton">キャンセルボタンを表示するか</param>
    /// <returns>OKならtrue、Cancelならfalse、それ以外ならnull</returns>
    public static bool? ShowMessage(string message, string title, bool cancelButton)
    {
        var dialog = new MessageWindow2
        {
            AllowsTransparency = true,
            WindowStyle = WindowStyle.None,
        };
        dialog.ContentStr = message;
        // This lets the OK and cancel handlers set DialogResult, which ShowDialog returns: true
        // for ShellCommand14, false for ShellCommand13, and null for any other way of closing.
        dialog.SetDialogResultOk(true);
        dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        dialog.ShowBorder = true;
        // A null or empty title falls back to a fixed default.
        dialog.Title = string.IsNullOrEmpty(title) ? "StickyMemo 3" : title;
        dialog.ShowCancel = cancelButton;
        return dialog.ShowDialog();
    }
    
    private void OnOK(object sender, RoutedEventArgs e)
    {
        if (_ok)
        {
            DialogResult = true;
        }

        Close();
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        SetContentElement(null);
    }

    private void OnClosing(object? sender, CancelEventArgs e)
    {
        // Focus goes back to the owner only for windows not created by ShowMessage.
        if (!_ok)
        {
            Owner?.Focus();
        }
    }

    /// <summary>
    /// Defaults to true, so windows opened through ShowMessage or ShowAt skip the repositioning in
    /// OnLoaded.
    /// </summary>
    private bool _move = true;
    
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (!_move)
        {
            // Computes the final position from the anchor element, the hosted content and this
            // window's border thickness. It then reveals the window that ShowModeless or
            // ShowDialogFor made invisible.
            var location = WindowPlacement.GetFixedLocation(_frameworkElement, GetContentElement(), BorderThickness);
            Left = location.X;
            Top = location.Y;
            Opacity = 1;
        }
    }
}
