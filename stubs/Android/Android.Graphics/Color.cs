// Stand-in for Android.Graphics.Color: an ARGB colour value, convertible to the int Android APIs take.
namespace Android.Graphics
{
  public struct Color
  {
    readonly int argb;

    public Color(int argb)
    {
      this.argb = argb;
    }

    public Color(byte r, byte g, byte b) : this(r, g, b, 255)
    {
    }

    public Color(byte r, byte g, byte b, byte a)
    {
      argb = (a << 24) | (r << 16) | (g << 8) | b;
    }

    public byte A => (byte)(argb >> 24);

    public byte R => (byte)(argb >> 16);

    public byte G => (byte)(argb >> 8);

    public byte B => (byte)argb;

    public static Color Transparent => new Color(0);

    public static Color White => new Color(unchecked((int)0xFFFFFFFF));

    public static Color Black => new Color(unchecked((int)0xFF000000));

    public static Color Argb(int alpha, int red, int green, int blue) => new Color((byte)red, (byte)green, (byte)blue, (byte)alpha);

    public static Color Rgb(int red, int green, int blue) => new Color((byte)red, (byte)green, (byte)blue);

    public int ToArgb() => argb;

    public static implicit operator int(Color color) => color.argb;

    public static bool operator ==(Color left, Color right) => left.argb == right.argb;

    public static bool operator !=(Color left, Color right) => left.argb != right.argb;

    public override bool Equals(object obj) => obj is Color other && other.argb == argb;

    public override int GetHashCode() => argb;

    public override string ToString() => $"Color [A={A}, R={R}, G={G}, B={B}]";
  }
}
