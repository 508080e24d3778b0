// Stand-in for Android.Content.Res.ColorStateList: colours by view state.
namespace Android.Content.Res
{
  public class ColorStateList : Java.Lang.Object
  {
    public ColorStateList(int[][] states, int[] colors)
    {
      States = states;
      Colors = colors;
    }

    public int[][] States { get; }

    public int[] Colors { get; }

    /// <summary>
    /// Takes Colors[0]; Android prefers an empty state's colour.
    /// </summary>
    public int DefaultColor => Colors != null && Colors.Length > 0 ? Colors[0] : 0;
  }
}
