using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using App;

public sealed class GammaCorrection : ColorModifier
{
    private float exponentX;

    private float exponentY;

    private float exponentZ;

    public GammaCorrection(float exponent) {
        SetExponentX(exponent);
        SetExponentY(exponent);
        SetExponentZ(exponent);
    }

    public GammaCorrection(float exponentX, float exponentY, float exponentZ) {
        SetExponentX(exponentX);
        SetExponentY(exponentY);
        SetExponentZ(exponentZ);
    }

    public float GetExponentX() {
        return exponentX;
    }

    public void SetExponentX(float value) {
        exponentX = value;
    }

    public float GetExponentY() {
        return exponentY;
    }

    public void SetExponentY(float value) {
        exponentY = value;
    }

    public float GetExponentZ() {
        return exponentZ;
    }

    public void SetExponentZ(float value) {
        exponentZ = value;
    }

    public void Apply(ArgbColor color) {
        // float.Epsilon is the smallest positive float, so only an exponent of exactly 1 skips its
        // step. Each step raises a fraction to 1/exponent and converts the result with ToByte; for
        // example, exponent 2 on fraction 0.25 gives 0.25^0.5 = 0.5.
        if (Math.Abs(GetExponentX() - 1f) > float.Epsilon)
        {
            color.SetRed(ColorExtensions.ToByte((float)Math.Pow(ColorExtensions.RedFraction(color), 1d / GetExponentX())));
        }

        if (Math.Abs(GetExponentY() - 1f) > float.Epsilon)
        {
            color.SetGreen(ColorExtensions.ToByte((float)Math.Pow(ColorExtensions.GreenFraction(color), 1d / GetExponentY())));
        }

        if (Math.Abs(GetExponentZ() - 1f) > float.Epsilon)
        {
            color.SetBlue(ColorExtensions.ToByte((float)Math.Pow(ColorExtensions.BlueFraction(color), 1d / GetExponentZ())));
        }
    }

    /// <summary>
    /// Lets a bare float stand for a correction with the same exponent on all three axes.
    /// </summary>
    public static implicit operator GammaCorrection(float exponent) {
        return new GammaCorrection(exponent);
    }
}
