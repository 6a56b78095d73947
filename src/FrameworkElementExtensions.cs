using System.Windows;

public static class FrameworkElementExtensions
{
    public static double GetEffectiveWidth(this FrameworkElement element)
    {
        if (!double.IsNaN(element.Width))
        {
            if (element.Width > 0d)
            {
                return element.Width;
            }
        }
        else
        {
            if (element.ActualWidth > 0d)
            {
                return element.ActualWidth;
            }
            if (element.DesiredSize.Width > 0d)
            {
                return element.DesiredSize.Width;
            }
        }
        return 0d;
    }

    public static double GetEffectiveHeight(this FrameworkElement element)
    {
        if (!double.IsNaN(element.Height))
        {
            if (element.Height > 0d)
            {
                return element.Height;
            }
        }
        else
        {
            if (element.ActualHeight > 0d)
            {
                return element.ActualHeight;
            }
            if (element.DesiredSize.Height > 0d)
            {
                return element.DesiredSize.Height;
            }
        }
        return 0d;
    }
}
