/*
 * Color arithmetic on ArgbColor. Channel bytes are scaled to 0–1 fractions, blended with the
 * Porter-Duff over rule, converted to hue, saturation and brightness, and built from HSV, always
 * returning to bytes through ToByte. The HSV methods use the red, green and blue bytes.
 */
using System;

public static class ColorExtensions
{
	public static float AlphaFraction(this ArgbColor color)
	{
		return (float)(int)color.GetAlpha() / 255f;
	}

	public static float RedFraction(this ArgbColor color)
	{
		return (float)(int)color.GetRed() / 255f;
	}

	public static float GreenFraction(this ArgbColor color)
	{
		return (float)(int)color.GetGreen() / 255f;
	}

	public static float BlueFraction(this ArgbColor color)
	{
		return (float)(int)color.GetBlue() / 255f;
	}

	public static ArgbColor FromFractions(float a, float r, float g, float b)
	{
		return new ArgbColor(ToByte(a), ToByte(r), ToByte(g), ToByte(b));
	}

	public static byte ToByte(float value)
	{
		// The value is clamped to [0,1]. Exactly 1 maps to 255; anything else is multiplied by 256
		// and truncated, so 0.5 gives 128 and 0.999 gives 255.
		float num = Math.Max(0f, Math.Min(1f, value));
		return (byte)(num.Equals(1f) ? 255f : (num * 256f));
	}

	public static ArgbColor OverBlend(this ArgbColor dest, ArgbColor source)
	{
		// A fully opaque source replaces dest, and a fully transparent source leaves dest
		// unchanged. After these exits the source alpha is above 0, so num below is positive.
		if (source.GetAlpha() == byte.MaxValue)
		{
			return source;
		}
		if (source.GetAlpha() == 0)
		{
			return dest;
		}
		// Output alpha is sa + da·(1−sa). For example, sa = da = 0.5 gives 0.75.
		float num = 1f - (1f - source.AlphaFraction()) * (1f - dest.AlphaFraction());
		// Each channel is the alpha-weighted mix of source and dest, divided by the output alpha.
		// With source red 1, dest red 0 and sa = da = 0.5, the result is 0.5/0.75 ≈ 0.667.
		float r = source.RedFraction() * source.AlphaFraction() / num + dest.RedFraction() * dest.AlphaFraction() * (1f - source.AlphaFraction()) / num;
		float g = source.GreenFraction() * source.AlphaFraction() / num + dest.GreenFraction() * dest.AlphaFraction() * (1f - source.AlphaFraction()) / num;
		float b = source.BlueFraction() * source.AlphaFraction() / num + dest.BlueFraction() * dest.AlphaFraction() * (1f - source.AlphaFraction()) / num;
		return FromFractions(num, r, g, b);
	}

	public static float GetHue(this ArgbColor color)
	{
		// Three equal color bytes are gray and get hue 0. This also avoids dividing by a zero
		// range below.
		if (color.GetRed() == color.GetGreen() && color.GetGreen() == color.GetBlue())
		{
			return 0f;
		}
		float num = Math.Min(Math.Min(color.GetRed(), color.GetGreen()), color.GetBlue());
		float num2 = Math.Max(Math.Max(color.GetRed(), color.GetGreen()), color.GetBlue());
		// The formula depends on which byte is largest. If the first is largest, it uses
		// (second−third)/range; if the second, it adds 2; otherwise it adds 4. For bytes 255, 0,
		// 128 this gives −128/255 ≈ −0.502, which becomes −30.1° and wraps to 329.9°.
		float num3 = ((num2 == (float)(int)color.GetRed()) ? ((float)((int)color.GetGreen() - (int)color.GetBlue()) / (num2 - num)) : ((!(num2 == (float)(int)color.GetGreen())) ? (4f + (float)((int)color.GetRed() - (int)color.GetGreen()) / (num2 - num)) : (2f + (float)((int)color.GetBlue() - (int)color.GetRed()) / (num2 - num))));
		num3 *= 60f;
		if (num3 < 0f)
		{
			num3 += 360f;
		}
		return num3;
	}

	public static float GetSaturation(this ArgbColor color)
	{
		int num = Math.Max(color.GetRed(), Math.Max(color.GetGreen(), (int)color.GetBlue()));
		int num2 = Math.Min(color.GetRed(), Math.Min(color.GetGreen(), (int)color.GetBlue()));
		// All three bytes being zero returns 0, avoiding a division by zero. Otherwise, for
		// example, 200, 100, 50 gives 1 − 50/200 = 0.75.
		if (num == 0)
		{
			return 0f;
		}
		return 1f - (float)num2 / (float)num;
	}

	public static float GetBrightness(this ArgbColor color)
	{
		return (float)Math.Max(color.GetRed(), Math.Max(color.GetGreen(), (int)color.GetBlue())) / 255f;
	}

	public static ArgbColor FromHsv(float h, float s, float v, byte a)
	{
		// Saturation of zero or below yields a gray with all three color bytes set from v.
		if (s <= 0.0)
		{
			byte b = ToByte(v);
			return new ArgbColor(a, b, b, b);
		}
		// The hue is reduced modulo 360 and split into a 60° sector (num2) and a position within
		// it (num3). For example, h = 90, s = 1 and v = 1 gives sector 1 and num3 = 0.5, which
		// produces the bytes 128, 255, 0.
		float num = h % 360f / 60f;
		int num2 = (int)num;
		float num3 = num - (float)num2;
		float num4 = v * (1f - s);
		float num5 = v * (1f - s * num3);
		float num6 = v * (1f - s * (1f - num3));
		switch (num2)
		{
		case 0:
			return new ArgbColor(a, ToByte(v), ToByte(num6), ToByte(num4));
		case 1:
			return new ArgbColor(a, ToByte(num5), ToByte(v), ToByte(num4));
		case 2:
			return new ArgbColor(a, ToByte(num4), ToByte(v), ToByte(num6));
		case 3:
			return new ArgbColor(a, ToByte(num4), ToByte(num5), ToByte(v));
		case 4:
			return new ArgbColor(a, ToByte(num6), ToByte(num4), ToByte(v));
		default:
			return new ArgbColor(a, ToByte(v), ToByte(num4), ToByte(num5));
		}
	}
}
