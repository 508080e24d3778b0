using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// An Editor that can grow with its text (IsExpandable sets AutoSize) and that the Android
    /// renderer draws with a rounded border when HasRoundedCorner is set.
    /// </summary>
    public class ExtendedEditor : Editor
    {
        public static readonly BindableProperty HasRoundedCornerProperty =
            BindableProperty.Create(nameof(HasRoundedCorner), typeof(bool), typeof(ExtendedEditor), false);

        public static readonly BindableProperty IsExpandableProperty =
            BindableProperty.Create(nameof(IsExpandable), typeof(bool), typeof(ExtendedEditor), false,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((ExtendedEditor)bindable).AutoSize = (bool)newValue ? EditorAutoSizeOption.TextChanges : EditorAutoSizeOption.Disabled);

        public bool HasRoundedCorner
        {
            get => (bool)GetValue(HasRoundedCornerProperty);
            set => SetValue(HasRoundedCornerProperty, value);
        }

        public bool IsExpandable
        {
            get => (bool)GetValue(IsExpandableProperty);
            set => SetValue(IsExpandableProperty, value);
        }
    }
}
