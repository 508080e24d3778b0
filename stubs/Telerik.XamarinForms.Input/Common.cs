// Stand-in for Telerik UI for Xamarin's common types (Telerik.XamarinForms.Common): event args and layout enums our calendar code names.
using System;

namespace Telerik.XamarinForms.Common
{
    public class ValueChangedEventArgs<T> : EventArgs
    {
        public ValueChangedEventArgs(T previousValue, T newValue)
        {
            PreviousValue = previousValue;
            NewValue = newValue;
        }

        public T PreviousValue { get; }
        public T NewValue { get; }
    }

    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    public enum HorizontalLocation
    {
        Left,
        Center,
        Right
    }

    public enum VerticalLocation
    {
        Top,
        Center,
        Bottom
    }
}
