using System.Globalization;
using System.Windows.Data;

namespace Installer.Views.Converters;

/// <summary>
/// Negates a bool, e.g. to enable a checkbox that is not blocked.
/// </summary>
[ValueConversion(typeof(bool), typeof(bool))]
public class InverseBooleanConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is false;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value is false;
}
