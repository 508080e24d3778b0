// Stand-in for Xamarin.Forms.ExportRendererAttribute, which ships in the platform assembly: names the renderer of a Forms view.
using System;

namespace Xamarin.Forms
{
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
  public sealed class ExportRendererAttribute : HandlerAttribute
  {
    public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
    {
    }
  }
}
