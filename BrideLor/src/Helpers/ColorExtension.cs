using Xamarin.Forms;
namespace BrideLor.Helpers
{
    public static class ColorExtension
    {
        /// <summary>
        /// Builds a hex string from rgb values
        /// NOTE: Alpha must be tha first byte of the string
        /// </summary>
        public static string GetHexString(this Xamarin.Forms.Color color)
        {
            int r = (int)(color.R * 255);
            int g = (int)(color.G * 255);
            int b = (int)(color.B * 255);
            int a = (int)(color.A * 255);

            // Alpha comes first (ARGB): opaque red gives "#FFFF0000". Components are truncated, so
            // 0.5 gives 7F.
            return $"#{a:X2}{r:X2}{g:X2}{b:X2}";
        }
    }
}
