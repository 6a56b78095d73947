/*
 * Holds the editor's menu captions and key-gesture texts as static strings, and a converter that
 * turns a double into a grid column or row width. The converter maps undefined sizes to a star
 * width and non-double input to zero.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

#nullable disable

namespace App.Controls
{
    /// <summary>
    /// Entries mix captions with separate key-gesture texts such as Label02 "Ctrl+N". These are
    /// plain non-readonly static fields, so any code can reassign them while the program runs.
    /// </summary>
    public static class ResourceStrings
    {
        public static string Label00 = "文件(&F)";
        public static string Label01 = "新建(&N)";
        public static string Label02 = "Ctrl+N";
        public static string Label03 = "新建窗口(&w)";
        public static string Label04 = "以选中方式新建当前窗口";
        public static string Label05 = "新建启动台(&l)";
        public static string Label06 = "以选中方式新建启动台";
        public static string Label07 = "屏幕截图...";
        public static string Label08 = "另存为...";
        public static string Label09 = "导入(&I)...";
        public static string Label10 = "导入eventparam.param...";
        public static string Label11 = "导入level_event_ids.yaml...";
        public static string Label12 = "导入event_flag_names.txt...";
        public static string Label13 = "导入MSB文件(.msb)...";
        public static string Label14 = "导入EMEVD文件(.emevd)...";
        public static string Label15 = "导入其他编辑器CSV描述(文件夹)...";
        public static string Label16 = "导出(&E)...";
        public static string Label17 = "导出eventparam.param";
        public static string Label18 = "导出level_event_ids.yaml";
        public static string Label19 = "导出event_flag_names.txt";
        public static string Label20 = "保存事件...";
        public static string Label21 = "导出CSV描述(文件夹)...";
        public static string Label22 = "编译Emo文件并导出库(文件夹)...";
        public static string Label23 = "编译Emo文件并导出库(导出的库在ERR目录下)...";
        public static string Label24 = "重新加载";
        public static string Label25 = "退出";
        public static string Label26 = "编辑(&E)";
        public static string Label27 = "查找和替换(&P)";
        public static string Label28 = "撤销";
        public static string Label29 = "Ctrl+Z";
        public static string Label30 = "从事件库中复制事件到编辑区(&c)";
        public static string Label31 = "Ctrl+C";
        public static string Label32 = "复制事件内容(&o)";
        public static string Label33 = "智能粘贴";
        public static string Label34 = "Ctrl+V";
        public static string Label35 = "Delete";
        public static string Label36 = "转到";
        public static string Label37 = "Ctrl+G";
        public static string Label38 = "键盘快捷方式...";
        public static string Label39 = "F1";
    }
    public sealed class DoubleToGridLengthConverter : IValueConverter
    {
        /// <summary>
        /// A double gives a pixel GridLength, NaN or infinity gives 1*, and any other input,
        /// including null or a boxed int, gives 0.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double length)
            {
                // GridLength rejects NaN and infinite values, so these are mapped first. An unset
                // FrameworkElement.Width, which is NaN, therefore yields a star width that fills
                // the remaining space.
                if (double.IsNaN(length) || double.IsInfinity(length))
                    return new GridLength(1, GridUnitType.Star);
                // A finite value such as 120.0 becomes a fixed 120-pixel length.
                return new GridLength(length);
            }
            // The pattern test matches only a boxed double, so an int 5 also lands here and gives
            // width 0.
            return new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter only works one way, so a TwoWay binding that writes back through it
            // throws.
            throw new NotSupportedException();
        }
    }
}
