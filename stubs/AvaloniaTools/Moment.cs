// Stand-in for AvaloniaTools' Moment converter and the Moment library, which no registry serves.
using System;
using System.Globalization;
using Avalonia.Data.Converters;

namespace AvaloniaTools.Converters
{
    /// <summary>Writes a timestamp string in the format given as ConverterParameter.</summary>
    public class Moment : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is string text ? new global::Moment.Moment(text).ToString(parameter as string) : value;

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}

namespace Moment
{
    /// <summary>A point in time, written with the tokens YYYY, MM, DD, HH, mm and ss.</summary>
    public class Moment
    {
        private readonly DateTime? Time;

        public Moment() => Time = DateTime.Now;

        public Moment(string text) =>
            Time = DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var time) ? time : null;

        public string ToString(string? format) =>
            Time?.ToString((format ?? "YYYY-MM-DDTHH:mm:ss").Replace("YYYY", "yyyy").Replace("DD", "dd"),
                CultureInfo.InvariantCulture) ?? "Invalid date";
    }
}
