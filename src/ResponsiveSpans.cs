/*
 * Holds six integer spans, one per screen-width band, and exposes them to XAML as a markup
 * extension. It also sorts a pixel width into one of six bands. Spans come from the defaults, from
 * one value copied to all six, or from six positional values. ProvideValue hands out a fresh copy
 * with the same values, and ToString writes them back in the same positional order.
 */
using System.Globalization;

[System.ComponentModel.TypeConverter(typeof (App.SizeExtensionConverter))]
public sealed class ResponsiveSpans : System.Windows.Markup.MarkupExtension
{
    /// <summary>
    /// The defaults fall from 24 in the first field to 2 in the last, and the parameterless
    /// constructor keeps them.
    /// </summary>
    private int _xSmallValue = 24;
    private int _smallValue = 12;
    private int _mediumValue = 8;
    private int _largeValue = 6;
    private int _xLargeValue = 4;
    private int _xxLargeValue = 2;

    public ResponsiveSpans()
    {
    }

    /// <summary>
    /// Gives every band the same span, so new ResponsiveSpans(6) reads back as 6 from all six
    /// getters.
    /// </summary>
    public ResponsiveSpans(int value)
    {
        SetLargeSpan(value);
        SetXlSpan(value);
        SetLgSpan(value);
        SetMdSpan(value);
        SetSmSpan(value);
        SetXsSpan(value);
    }

    /// <summary>
    /// Arguments are stored in order through the six setters: xs goes through SetLargeSpan, sm
    /// through SetXlSpan, and so on down to xxl through SetXsSpan. The getters therefore return
    /// them in the same positional order that ToString prints.
    /// </summary>
    public ResponsiveSpans(int xs, int sm, int md, int lg, int xl, int xxl)
    {
        SetLargeSpan(xs);
        SetXlSpan(sm);
        SetLgSpan(md);
        SetMdSpan(lg);
        SetSmSpan(xl);
        SetXsSpan(xxl);
    }

    public int GetLargeSpan()
    {
        return _xSmallValue;
    }

    public void SetLargeSpan(int value)
    {
        _xSmallValue = value;
    }

    public int GetXlSpan()
    {
        return _smallValue;
    }

    public void SetXlSpan(int value)
    {
        _smallValue = value;
    }

    public int GetLgSpan()
    {
        return _mediumValue;
    }

    public void SetLgSpan(int value)
    {
        _mediumValue = value;
    }

    public int GetMdSpan()
    {
        return _largeValue;
    }

    public void SetMdSpan(int value)
    {
        _largeValue = value;
    }

    public int GetSmSpan()
    {
        return _xLargeValue;
    }

    public void SetSmSpan(int value)
    {
        _xLargeValue = value;
    }

    public int GetXsSpan()
    {
        return _xxLargeValue;
    }

    public void SetXsSpan(int value)
    {
        _xxLargeValue = value;
    }
    /// <summary>
    /// Returns a new instance carrying the same six values rather than this one, so every markup
    /// use gets its own object.
    /// </summary>
    public override object ProvideValue(System.IServiceProvider serviceProvider)
    {
        var Result = new ResponsiveSpans();

        Result.SetLargeSpan(GetLargeSpan());
        Result.SetXlSpan(GetXlSpan());
        Result.SetLgSpan(GetLgSpan());
        Result.SetMdSpan(GetMdSpan());
        Result.SetSmSpan(GetSmSpan());
        Result.SetXsSpan(GetXsSpan());

        return Result;
    }
    /// <summary>
    /// Bands have inclusive lower bounds: below 768 is Xs, 768 to 991 is Sm, 992 to 1199 is Md,
    /// 1200 to 1919 is Lg, 1920 to 2559 is Xl, and 2560 or more is Xxl. For example, 1000 fails the
    /// 1200 test and is not below 992, so it gives Md.
    /// </summary>
    public static ScreenSize ClassifyScreenSize(double width)
    {
        if (width >= 1200)
        {
            return width < 1920
                ? ScreenSize.Lg
                : (width < 2560 ? ScreenSize.Xl : ScreenSize.Xxl);
        }

        return width < 992
            ? (width < 768 ? ScreenSize.Xs : ScreenSize.Sm)
            : ScreenSize.Md;
    }
    public override string ToString()
    {
        // The separator and the number formatting both follow the current culture, so the same
        // spans can print differently under different cultures. With a comma separator the
        // defaults print as 24,12,8,6,4,2.
        char listSeperator = DelimitedTokenizer.GetListSeparator(CultureInfo.CurrentCulture);

        var Result = new System.Text.StringBuilder(128);
        Result.Append(GetLargeSpan().ToString(CultureInfo.CurrentCulture));
        Result.Append(listSeperator);
        Result.Append(GetXlSpan().ToString(CultureInfo.CurrentCulture));
        Result.Append(listSeperator);
        Result.Append(GetLgSpan().ToString(CultureInfo.CurrentCulture));
        Result.Append(listSeperator);
        Result.Append(GetMdSpan().ToString(CultureInfo.CurrentCulture));
        Result.Append(listSeperator);
        Result.Append(GetSmSpan().ToString(CultureInfo.CurrentCulture));
        Result.Append(listSeperator);
        Result.Append(GetXsSpan().ToString(CultureInfo.CurrentCulture));

        return Result.ToString();
    }
}
