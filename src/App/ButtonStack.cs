/*
 * Items control for button items that uses them as their own containers and restyles every item
 * through ItemContainerStyleSelector whenever its visual children change.
 */
namespace App {
    public sealed class ButtonStack : System.Windows.Controls.ItemsControl {
        /// <summary>
        /// Defaults to Horizontal, and nothing in this class reads it except its wrapper.
        /// </summary>
        public static readonly System.Windows.DependencyProperty OrientationProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105075567), typeof(System.Windows.Controls.Orientation), typeof(ButtonStack), new System.Windows.PropertyMetadata(System.Windows.Controls.Orientation.Horizontal));
        
        /// <summary>
        /// Button, RadioButton and ToggleButton items are placed directly, with no generated
        /// container around them.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item) {
            return item is System.Windows.Controls.Button
                || item is System.Windows.Controls.RadioButton
                || item is System.Windows.Controls.Primitives.ToggleButton;
        }
        
        public System.Windows.Controls.Orientation Orientation {
            get {
                return (System.Windows.Controls.Orientation)this.GetValue(OrientationProperty);
            }
            set {
                this.SetValue(OrientationProperty, value);
            }
        }
        
        protected override void OnVisualChildrenChanged(System.Windows.DependencyObject visualAdded, System.Windows.DependencyObject visualRemoved) {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            for (int count = this.Items.Count, index = 0; index < count; index++) {
                // Every item must be a ButtonBase or this cast throws, and when no selector is set
                // each item's Style is reset to null.
                System.Windows.Controls.Primitives.ButtonBase button = (System.Windows.Controls.Primitives.ButtonBase)this.Items[index];
                button.Style = this.ItemContainerStyleSelector?.SelectStyle(button, this);
            }
        }
    }
}
