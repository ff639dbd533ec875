namespace AutoMate.Plugins.Cryptography.UI.Controls
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Binds a combo box's SelectedIndex to an enum whose members are in the order of its items,
    /// since a binding does not convert between the two by itself.
    /// </summary>
    public class EnumIndexConverter : IValueConverter
    {
        public static readonly EnumIndexConverter Instance = new EnumIndexConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToInt32(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Enum.ToObject(targetType, value);
        }
    }
}
