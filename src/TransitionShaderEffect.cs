/*
 * Base class for two-input pixel shader transitions. The first and second brushes feed sampler
 * registers 0 and 1 with nearest-neighbour sampling, and Progress feeds constant register 0.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

public abstract class TransitionShaderEffect : ShaderEffect
{
    public static readonly DependencyProperty InputSampler = RegisterPixelShaderSamplerProperty(ResourceStringTable.GetString(105061356), typeof(TransitionShaderEffect), 0, SamplingMode.NearestNeighbor);
    public static readonly DependencyProperty SecondSampler = RegisterPixelShaderSamplerProperty(ResourceStringTable.GetString(105061368), typeof(TransitionShaderEffect), 1, SamplingMode.NearestNeighbor);
    public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register(ResourceStringTable.GetString(105116725), typeof(double), typeof(TransitionShaderEffect), new PropertyMetadata(0.0, PixelShaderConstantCallback(0)));
    protected abstract TransitionShaderEffect CreateCopy();
    protected TransitionShaderEffect()
    {
        // Pushes each property's default into the shader at construction; otherwise the shader
        // would hold no value until the property was first set.
        UpdateShaderValue(InputSampler);
        UpdateShaderValue(SecondSampler);
        UpdateShaderValue(ProgressProperty);
    }
    public Brush GetInputBrush()
    {
        return (Brush)GetValue(InputSampler);
    }
    public void SetInputBrush(Brush brush)
    {
        SetValue(InputSampler, brush);
    }
    public Brush GetSecondBrush()
    {
        return (Brush)GetValue(SecondSampler);
    }
    public void SetSecondBrush(Brush brush)
    {
        SetValue(SecondSampler, brush);
    }
    public double Progress
    {
        get
        {
            return (double)GetValue(ProgressProperty);
        }
        set
        {
            SetValue(ProgressProperty, value);
        }
    }
    public TransitionShaderEffect CloneShader()
    {
        // CloneCurrentValue returns a Freezable, so the cast relies on the clone keeping the
        // derived effect type.
        return (TransitionShaderEffect)CloneCurrentValue();
    }
}
