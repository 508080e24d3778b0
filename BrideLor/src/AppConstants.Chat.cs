using System.Collections.Generic;
using Xamarin.Forms;

namespace BrideLor
{
    public static partial class AppConstants
    {
        /// <summary>
        /// The colours of chat initials (ChatHelper.GetNameInitialsColor): each letter a–z takes the
        /// chat palette in turn; initials starting with a digit use "num", anything else "char".
        /// </summary>
        static Dictionary<string, Color> ChatInitialsColors()
        {
            var palette = new[] { ColorRose, ColorBubblegum, ColorCherry, ColorCarrot, ColorBronze, ColorEvergreen, ColorShamrock, ColorOcean, ColorNavy, ColorSapphire, ColorViolet, ColorLilac, ColorRasberry, ColorHickory, ColorCoffee };
            var colors = new Dictionary<string, Color> { ["num"] = ColorCoffee, ["char"] = ColorGray5 };
            for (var letter = 'a'; letter <= 'z'; letter++)
            {
                colors[letter.ToString()] = palette[(letter - 'a') % palette.Length];
            }
            return colors;
        }
    }
}
