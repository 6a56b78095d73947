/*
 * Provides a pricing dialog panel and several WPF helpers. PricingPanel creates its
 * PaymentViewModel, loads its XAML and can hide the details area. It then starts an asynchronous
 * fetch that copies three named prices into the view model, and its hyperlink handler passes the
 * link address to the shell. ShapeAttachedProperties and TriStateContentControl only register
 * dependency properties with typed accessors. PopupMenuBehavior chains attached properties:
 * setting Popup on an element inside a menu item's template records that element on the MenuItem,
 * whose Loaded and Unloaded events then attach and detach a handler on the popup's Opened event.
 */
namespace App
{
    public sealed partial class PricingPanel : System.Windows.Controls.Border, IDialog<bool>
    {
        /// <summary>
        /// Defaults to true, so a host that reads Result before anything sets it gets true.
        /// </summary>
        private bool result = true;

        private System.Action closeAction;

        /// <summary>
        /// The view model is assigned before InitializeComponent so XAML bindings find it while the
        /// tree is built, and it receives this panel as its argument. detailsBorder exists only
        /// after InitializeComponent, so the collapse has to come after it.
        /// </summary>
        public PricingPanel(bool showDetails = false)
        {
            base.DataContext = new PaymentViewModel(this);
            InitializeComponent();
            // With the default false, the area holding the learn-more hyperlink is collapsed, so
            // the link can only be reached when showDetails is true.
            if (!showDetails)
                detailsBorder.Visibility = System.Windows.Visibility.Collapsed;
            // Started without awaiting, so the constructor returns before any prices arrive and
            // the view model keeps its earlier values until then.
            LoadPrices();
        }

        /// <summary>
        /// Declared async void so the constructor can start it. Because it begins on the UI thread,
        /// the code after await resumes there under WPF's dispatcher synchronization context, which
        /// lets it set view-model properties directly.
        /// </summary>
        private async void LoadPrices()
        {
            System.Collections.Generic.List<PriceOption> prices = await PriceService.Instance().GetPricesAsync(PriceService.GetServerUrl(), "YOUR_PRICING_KEY", null);
            // A null list leaves all three prices untouched. Otherwise each price is the Value of
            // the first option whose Name equals a StringTable string, so a list with two options
            // of the monthly name gives the first one's Value; a name missing from the list keeps
            // that price as it was.
            if (prices != null)
            {
                ((PaymentViewModel)this.DataContext).MonthlyPrice = System.Linq.Enumerable.FirstOrDefault(prices, option => option.Name == ResourceStringTable.GetString(105002660))?.Value ?? ((PaymentViewModel)this.DataContext).MonthlyPrice;
                ((PaymentViewModel)this.DataContext).YearlyPrice = System.Linq.Enumerable.FirstOrDefault(prices, option => option.Name == ResourceStringTable.GetString(105002686))?.Value ?? ((PaymentViewModel)this.DataContext).YearlyPrice;
                ((PaymentViewModel)this.DataContext).LifetimePrice = System.Linq.Enumerable.FirstOrDefault(prices, option => option.Name == ResourceStringTable.GetString(105002707))?.Value ?? ((PaymentViewModel)this.DataContext).LifetimePrice;
            }
        }

        /// <summary>
        /// Part of the IDialog&lt;bool&gt; contract; a plain field-backed property that raises no
        /// change notification.
        /// </summary>
        public bool Result
        {
            get => this.result;
            set => this.result = value;
        }

        /// <summary>
        /// Field-backed delegate required by IDialog&lt;bool&gt;; the setter only stores it.
        /// </summary>
        public System.Action CloseAction
        {
            get => this.closeAction;
            set => this.closeAction = value;
        }

        /// <summary>
        /// Handles RequestNavigate from the learn-more Hyperlink declared in the XAML.
        /// </summary>
        private void OnLearnMoreRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                System.Windows.Navigation.RequestNavigateEventArgs args = e;
                // On .NET 7, UseShellExecute defaults to false and must be true here so the
                // absolute URI opens in its registered handler, usually the default browser,
                // rather than being treated as an executable path. Any exception from the launch
                // is caught and the handler returns with nothing shown.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(args.Uri.AbsoluteUri)
                {
                    UseShellExecute = true
                });
                return;
            }
            catch (System.Exception)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Lets any element carry a Geometry, a width and a height; the class only stores these values
    /// and reacts to no changes.
    /// </summary>
    public class ShapeAttachedProperties
    {
        public static readonly System.Windows.DependencyProperty GeometryProperty = System.Windows.DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105086418), typeof(System.Windows.Media.Geometry), typeof(ShapeAttachedProperties), new System.Windows.PropertyMetadata(null));

        /// <summary>
        /// The NaN default follows WPF's convention for an unset size, so GetWidth returns NaN on
        /// an element that never had it set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty WidthProperty = System.Windows.DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105086429), typeof(double), typeof(ShapeAttachedProperties), new System.Windows.PropertyMetadata(double.NaN));

        public static readonly System.Windows.DependencyProperty HeightProperty = System.Windows.DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105086441), typeof(double), typeof(ShapeAttachedProperties), new System.Windows.PropertyMetadata(double.NaN));

        public static void SetGeometry(System.Windows.DependencyObject element, System.Windows.Media.Geometry value)
        {
            element.SetValue(ShapeAttachedProperties.GeometryProperty, value);
        }

        public static System.Windows.Media.Geometry GetGeometry(System.Windows.DependencyObject element)
        {
            // The property is registered as Geometry, so SetValue rejects other types and this
            // cast only ever receives a Geometry or the null default.
            return (System.Windows.Media.Geometry)element.GetValue(ShapeAttachedProperties.GeometryProperty);
        }

        public static void SetWidth(System.Windows.DependencyObject element, double value)
        {
            element.SetValue(ShapeAttachedProperties.WidthProperty, value);
        }

        public static double GetWidth(System.Windows.DependencyObject element)
        {
            return (double)element.GetValue(ShapeAttachedProperties.WidthProperty);
        }

        public static void SetHeight(System.Windows.DependencyObject element, double value)
        {
            element.SetValue(ShapeAttachedProperties.HeightProperty, value);
        }

        public static double GetHeight(System.Windows.DependencyObject element)
        {
            return (double)element.GetValue(ShapeAttachedProperties.HeightProperty);
        }
    }

    public sealed partial class PopupMenuBehavior
    {
        /// <summary>
        /// Its change callback does all the wiring; a null or non-Popup new value makes the
        /// callback return without doing anything.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PopupProperty = System.Windows.DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105085163), typeof(System.Windows.Controls.Primitives.Popup), typeof(PopupMenuBehavior), new System.Windows.PropertyMetadata(null, OnPopupChanged));

        /// <summary>
        /// Back-reference stored on the MenuItem that points to the element carrying Popup, so the
        /// menu item's event handlers can find the popup again.
        /// </summary>
        internal static readonly System.Windows.DependencyProperty TopLineProperty = System.Windows.DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105085175), typeof(System.Windows.FrameworkElement), typeof(PopupMenuBehavior), new System.Windows.PropertyMetadata(null));

        /// <summary>
        /// Acts only when a MenuItem's control template created the popup, because it reaches the
        /// MenuItem through popup.TemplatedParent. Subscribing to Loaded instead of hooking Opened
        /// here means Opened is hooked each time the item enters the tree.
        /// </summary>
        private static void OnPopupChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            System.Windows.FrameworkElement element = (System.Windows.FrameworkElement)d;
            System.Windows.Controls.Primitives.Popup popup = e.NewValue as System.Windows.Controls.Primitives.Popup;
            if (popup == null)
                return;
            System.Windows.Controls.MenuItem menuItem = popup.TemplatedParent as System.Windows.Controls.MenuItem;
            if (menuItem == null)
                return;
            PopupMenuBehavior.SetTopLine(menuItem, element);
            menuItem.Loaded += OnMenuItemLoaded;
        }

        /// <summary>
        /// Reads Popup from the TopLine element recorded on this MenuItem and subscribes
        /// OnPopupOpened to that popup's Opened event.
        /// </summary>
        private static void OnMenuItemLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.FrameworkElement element = (System.Windows.FrameworkElement)sender;
            // This subscription is removed again in OnMenuItemUnloaded, so each Loaded and
            // Unloaded cycle leaves exactly one Unloaded handler.
            element.Unloaded += OnMenuItemUnloaded;
            System.Windows.Controls.Primitives.Popup popup = PopupMenuBehavior.GetPopup(PopupMenuBehavior.GetTopLine(element));
            if (popup == null)
                return;
            popup.Opened += OnPopupOpened;
        }

        /// <summary>
        /// Mirror of OnMenuItemLoaded: it detaches itself and removes the Opened handler, so a menu
        /// item that loads and unloads repeatedly does not pile up Opened handlers on the popup.
        /// </summary>
        private static void OnMenuItemUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.FrameworkElement element = (System.Windows.FrameworkElement)sender;
            element.Unloaded -= OnMenuItemUnloaded;
            System.Windows.Controls.Primitives.Popup popup = PopupMenuBehavior.GetPopup(PopupMenuBehavior.GetTopLine(element));
            if (popup == null)
                return;
            popup.Opened -= OnPopupOpened;
        }

        /// <summary>
        /// Sizes the TopLine element to the width of the MenuItem that opened the popup, so the
        /// line covers just the part of the popup's top edge that meets the item.
        /// </summary>
        private static void OnPopupOpened(object sender, System.EventArgs e)
        {
            System.Windows.Controls.Primitives.Popup popup = (System.Windows.Controls.Primitives.Popup)sender;
            System.Windows.Controls.MenuItem menuItem = popup.TemplatedParent as System.Windows.Controls.MenuItem;
            if (menuItem == null)
                return;
            System.Windows.FrameworkElement topLine = PopupMenuBehavior.GetTopLine(menuItem);
            if (topLine == null)
                return;
            topLine.Width = menuItem.ActualWidth;
        }

        public static void SetPopup(System.Windows.DependencyObject element, System.Windows.Controls.Primitives.Popup value)
        {
            element.SetValue(PopupMenuBehavior.PopupProperty, value);
        }

        public static System.Windows.Controls.Primitives.Popup GetPopup(System.Windows.DependencyObject element)
        {
            return (System.Windows.Controls.Primitives.Popup)element.GetValue(PopupMenuBehavior.PopupProperty);
        }

        internal static void SetTopLine(System.Windows.DependencyObject element, System.Windows.FrameworkElement value)
        {
            element.SetValue(PopupMenuBehavior.TopLineProperty, value);
        }

        internal static System.Windows.FrameworkElement GetTopLine(System.Windows.DependencyObject element)
        {
            return (System.Windows.FrameworkElement)element.GetValue(PopupMenuBehavior.TopLineProperty);
        }
    }

    /// <summary>
    /// Holds three content slots that match IsChecked being true, false or null; the class only
    /// exposes these values and picks none of them itself.
    /// </summary>
    public sealed class TriStateContentControl : System.Windows.Controls.Control
    {
        /// <summary>
        /// Journal keeps the value in navigation history, and BindsTwoWayByDefault makes bindings
        /// to IsChecked two-way unless a Mode is given.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsCheckedProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105036989), typeof(bool?), typeof(TriStateContentControl), new System.Windows.FrameworkPropertyMetadata(DefaultValues.DefaultValue, System.Windows.FrameworkPropertyMetadataOptions.Journal | System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly System.Windows.DependencyProperty CheckedContentProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105081271), typeof(object), typeof(TriStateContentControl), new System.Windows.PropertyMetadata(null));

        public static readonly System.Windows.DependencyProperty UnCheckedContentProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105081288), typeof(object), typeof(TriStateContentControl), new System.Windows.PropertyMetadata(null));

        public static readonly System.Windows.DependencyProperty IndeterminateContentProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105081315), typeof(object), typeof(TriStateContentControl), new System.Windows.PropertyMetadata(null));

        [System.ComponentModel.CategoryAttribute("Appearance")]
        [System.ComponentModel.TypeConverterAttribute(typeof(System.Windows.NullableBoolConverter))]
        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.None, Readability = System.Windows.Readability.Unreadable)]
        public bool? IsChecked
        {
            // The stored object is either a boxed bool or null, so null maps to the indeterminate
            // state and any other value is unboxed.
            get
            {
                object value = this.GetValue(TriStateContentControl.IsCheckedProperty);
                if (value != null)
                    return (bool)value;

                return null;
            }
            // Null is stored as null, while true and false go through DefaultValues.Box before
            // they are stored.
            set => this.SetValue(TriStateContentControl.IsCheckedProperty, value.HasValue ? DefaultValues.Box(value.Value) : null);
        }

        public object CheckedContent
        {
            get => this.GetValue(TriStateContentControl.CheckedContentProperty);
            set => this.SetValue(TriStateContentControl.CheckedContentProperty, value);
        }

        public object UnCheckedContent
        {
            get => this.GetValue(TriStateContentControl.UnCheckedContentProperty);
            set => this.SetValue(TriStateContentControl.UnCheckedContentProperty, value);
        }

        public object IndeterminateContent
        {
            get => this.GetValue(TriStateContentControl.IndeterminateContentProperty);
            set => this.SetValue(TriStateContentControl.IndeterminateContentProperty, value);
        }
    }
}
