/*
 * Exposes a WPF pixel-shader effect whose twenty colour-matrix coefficients are dependency
 * properties, each wired to its own shader constant register. One shader, loaded from an
 * application pack URI, is shared by all instances. The constructor assigns that shader and then
 * pushes every current value, including the sampler input, to the GPU. After that, any change to a
 * coefficient from code, XAML, a binding or an animation runs its register callback, which uploads
 * the new value, so no explicit refresh call is needed.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

/// <summary>
/// Color manipulation using a 5x4 matrix.
/// </summary>
public sealed class ColorMatrixEffect : SamplerShaderEffect
{
	/// <summary>
	/// Pack URI naming a compiled shader stored as a resource in the application's own assembly.
	/// </summary>
	private const string ShaderUri = "pack://application:,,,/Shaders/ColorMatrix.ps";

	/// <summary>
	/// Static, so the shader is loaded once, when the type is first used, and the same PixelShader
	/// object is given to every ColorMatrixEffect.
	/// </summary>
	private static readonly PixelShader ps = new PixelShader() { UriSource = new Uri(ShaderUri) };
	
	/// <summary>
	/// Registers run column by column: each group of five consecutive registers holds M1n to M5n of
	/// one column n, so Mrc sits in register 5*(c-1)+(r-1); for M32 that is 5*1+2 = 7. Ones on M11,
	/// M22, M33 and M44 with zeros elsewhere give an identity-shaped default.
	/// </summary>
	public static readonly DependencyProperty M11Property = Register("M11", 1, 0);
	public static readonly DependencyProperty M21Property = Register("M21", 0, 1);
	public static readonly DependencyProperty M31Property = Register("M31", 0, 2);
	public static readonly DependencyProperty M41Property = Register("M41", 0, 3);
	public static readonly DependencyProperty M51Property = Register("M51", 0, 4);
	public static readonly DependencyProperty M12Property = Register("M12", 0, 5);
	public static readonly DependencyProperty M22Property = Register("M22", 1, 6);
	public static readonly DependencyProperty M32Property = Register("M32", 0, 7);
	public static readonly DependencyProperty M42Property = Register("M42", 0, 8);
	public static readonly DependencyProperty M52Property = Register("M52", 0, 9);
	public static readonly DependencyProperty M13Property = Register("M13", 0, 10);
	public static readonly DependencyProperty M23Property = Register("M23", 0, 11);
	public static readonly DependencyProperty M33Property = Register("M33", 1, 12);
	public static readonly DependencyProperty M43Property = Register("M43", 0, 13);
	public static readonly DependencyProperty M53Property = Register("M53", 0, 14);
	public static readonly DependencyProperty M14Property = Register("M14", 0, 15);
	public static readonly DependencyProperty M24Property = Register("M24", 0, 16);
	public static readonly DependencyProperty M34Property = Register("M34", 0, 17);
	public static readonly DependencyProperty M44Property = Register("M44", 1, 18);
	public static readonly DependencyProperty M54Property = Register("M54", 0, 19);

	/// <summary>
	/// Makes every coefficient a double with the given default, and its PixelShaderConstantCallback
	/// copies each new value into the fixed register; register numbers must match the constant
	/// layout the compiled shader expects.
	/// </summary>
	private static DependencyProperty Register(string name, double defaultValue, int register) =>
		DependencyProperty.Register(name, typeof(double), typeof(ColorMatrixEffect), new PropertyMetadata(defaultValue, PixelShaderConstantCallback(register)));

	public ColorMatrixEffect()
	{
		PixelShader = ps;
		// Change callbacks never fire for default values, so each UpdateShaderValue call forces
		// the current value into its register; without one, that register stays unset until its
		// property first changes.
		UpdateShaderValue(SamplerShaderEffect.SamplerProperty);
		UpdateShaderValue(ColorMatrixEffect.M11Property);
		UpdateShaderValue(ColorMatrixEffect.M21Property);
		UpdateShaderValue(ColorMatrixEffect.M31Property);
		UpdateShaderValue(ColorMatrixEffect.M41Property);
		UpdateShaderValue(ColorMatrixEffect.M51Property);
		UpdateShaderValue(ColorMatrixEffect.M12Property);
		UpdateShaderValue(ColorMatrixEffect.M22Property);
		UpdateShaderValue(ColorMatrixEffect.M32Property);
		UpdateShaderValue(ColorMatrixEffect.M42Property);
		UpdateShaderValue(ColorMatrixEffect.M52Property);
		UpdateShaderValue(ColorMatrixEffect.M13Property);
		UpdateShaderValue(ColorMatrixEffect.M23Property);
		UpdateShaderValue(ColorMatrixEffect.M33Property);
		UpdateShaderValue(ColorMatrixEffect.M43Property);
		UpdateShaderValue(ColorMatrixEffect.M53Property);
		UpdateShaderValue(ColorMatrixEffect.M14Property);
		UpdateShaderValue(ColorMatrixEffect.M24Property);
		UpdateShaderValue(ColorMatrixEffect.M34Property);
		UpdateShaderValue(ColorMatrixEffect.M44Property);
		UpdateShaderValue(ColorMatrixEffect.M54Property);
	}

	/// <summary>
	/// These wrappers only forward to GetValue and SetValue; bindings and animations bypass them,
	/// so extra logic belongs in the register callback.
	/// </summary>
	public double M11 { get => (double)GetValue(M11Property); set => SetValue(M11Property, value); }
	public double M21 { get => (double)GetValue(M21Property); set => SetValue(M21Property, value); }
	public double M31 { get => (double)GetValue(M31Property); set => SetValue(M31Property, value); }
	public double M41 { get => (double)GetValue(M41Property); set => SetValue(M41Property, value); }
	public double M51 { get => (double)GetValue(M51Property); set => SetValue(M51Property, value); }
	public double M12 { get => (double)GetValue(M12Property); set => SetValue(M12Property, value); }
	public double M22 { get => (double)GetValue(M22Property); set => SetValue(M22Property, value); }
	public double M32 { get => (double)GetValue(M32Property); set => SetValue(M32Property, value); }
	public double M42 { get => (double)GetValue(M42Property); set => SetValue(M42Property, value); }
	public double M52 { get => (double)GetValue(M52Property); set => SetValue(M52Property, value); }
	public double M13 { get => (double)GetValue(M13Property); set => SetValue(M13Property, value); }
	public double M23 { get => (double)GetValue(M23Property); set => SetValue(M23Property, value); }
	public double M33 { get => (double)GetValue(M33Property); set => SetValue(M33Property, value); }
	public double M43 { get => (double)GetValue(M43Property); set => SetValue(M43Property, value); }
	public double M53 { get => (double)GetValue(M53Property); set => SetValue(M53Property, value); }
	public double M14 { get => (double)GetValue(M14Property); set => SetValue(M14Property, value); }
	public double M24 { get => (double)GetValue(M24Property); set => SetValue(M24Property, value); }
	public double M34 { get => (double)GetValue(M34Property); set => SetValue(M34Property, value); }
	public double M44 { get => (double)GetValue(M44Property); set => SetValue(M44Property, value); }
	public double M54 { get => (double)GetValue(M54Property); set => SetValue(M54Property, value); }
}
