using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// An Entry with a border colour, which pages set to mark the field in use.
    /// </summary>
    public class LoginEntry: Entry
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(LoginEntry), Color.Transparent);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public LoginEntry()
        {
            
        }
    }
}
