// Stand-in for Mono.Android's Android.Resource: ids of the platform's own resources.
namespace Android
{
  public sealed class Resource
  {
    public static class Style
    {
      public const int ThemeMaterialLightDialog = 16974393;
    }
  }
}
