/*
 * Base of the program's pixel-shader effects: the element the effect is applied to reaches the
 * shader as its implicit input, sampler register 0 (Input). Derived effects set the PixelShader
 * and push SamplerProperty once so the input is bound from the start.
 */
using System.Windows;
using System.Windows.Media.Effects;

public abstract class SamplerShaderEffect : ShaderEffect
{
	public static readonly DependencyProperty SamplerProperty = RegisterPixelShaderSamplerProperty("Input", typeof(SamplerShaderEffect), 0);
}
