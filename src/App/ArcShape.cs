/*
 * Arc shape whose thickness, thickness unit and start and end angles are dependency properties,
 * and changing any of them invalidates rendering through the AffectsRender flag in its metadata.
 * The CLR properties only wrap GetValue and SetValue, so bindings, styles and animations act on
 * the registered properties and no value is kept in a field.
 */
namespace App {
    public sealed class ArcShape : GeometryShape, IShapeRendering, Element {
        /// <summary>
        /// Property names come from StringTable. The defaults are thickness 0 in Pixel units, start
        /// angle 0 and end angle 90, so an untouched arc runs from 0 to 90.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ArcThicknessProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105073758), typeof(double), typeof(ArcShape), new RenderInvalidationMetadata(0d, MetadataFlags.AffectsRender));
        
        public static readonly System.Windows.DependencyProperty ArcThicknessUnitProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105079000), typeof(LengthUnit), typeof(ArcShape), new RenderInvalidationMetadata(LengthUnit.Pixel, MetadataFlags.AffectsRender));
        
        public static readonly System.Windows.DependencyProperty EndAngleProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105079027), typeof(double), typeof(ArcShape), new RenderInvalidationMetadata(90d, MetadataFlags.AffectsRender));
        
        public static readonly System.Windows.DependencyProperty StartAngleProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105078786), typeof(double), typeof(ArcShape), new RenderInvalidationMetadata(0d, MetadataFlags.AffectsRender));
        
        public double ArcThickness {
            get {
                return (double)this.GetValue(ArcThicknessProperty);
            }
            set {
                this.SetValue(ArcThicknessProperty, value);
            }
        }
        
        public LengthUnit ArcThicknessUnit {
            get {
                return (LengthUnit)this.GetValue(ArcThicknessUnitProperty);
            }
            set {
                this.SetValue(ArcThicknessUnitProperty, value);
            }
        }
        
        public double EndAngle {
            get {
                return (double)this.GetValue(EndAngleProperty);
            }
            set {
                this.SetValue(EndAngleProperty, value);
            }
        }
        
        public double StartAngle {
            get {
                return (double)this.GetValue(StartAngleProperty);
            }
            set {
                this.SetValue(StartAngleProperty, value);
            }
        }
        
        /// <summary>
        /// Each call returns a new ArcAutomationPeer instance, and none is cached.
        /// </summary>
        protected override AutomationPeerBase CreateGeometry() {
            return new ArcAutomationPeer();
        }
    }
}
