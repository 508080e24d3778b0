// Stand-in for the platform's page renderers coming and going: tracks which pages are on screen and sends Appearing/Disappearing as they would.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms.Platform.Android
{
  public static class ShownPages
  {
    static readonly PropertyInfo isPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    static List<Page> shown = new List<Page>();

    /// <summary>Set when the activity is first resumed; pages appear from then on.</summary>
    internal static bool Attached { get; set; }

    /// <summary>The page on top: the last modal page, else the main page.</summary>
    public static Page Top
    {
      get
      {
        var main = Application.Current?.MainPage;
        if (main == null)
          return null;
        var modals = main.Navigation.ModalStack;
        return modals.Count > 0 ? modals[modals.Count - 1] : main;
      }
    }

    /// <summary>The top page and the pages shown inside it, outermost first (a flyout only while presented, unless asked).</summary>
    public static List<Page> Chain(bool withHiddenFlyout = false)
    {
      var chain = new List<Page>();
      Add(chain, Top, withHiddenFlyout);
      return chain;
    }

    static void Add(List<Page> chain, Page page, bool withHiddenFlyout)
    {
      if (page == null || chain.Contains(page))
        return;
      chain.Add(page);
      switch (page)
      {
        case NavigationPage navigation:
          Add(chain, navigation.CurrentPage, withHiddenFlyout);
          break;
        case FlyoutPage flyout:
          if (flyout.IsPresented || withHiddenFlyout)
            Add(chain, flyout.Flyout, withHiddenFlyout);
          Add(chain, flyout.Detail, withHiddenFlyout);
          break;
        case IPageContainer<Page> container:
          Add(chain, container.CurrentPage, withHiddenFlyout);
          break;
      }
    }

    /// <summary>Pages that left the screen get Disappearing, new ones Appearing; repeated while handlers navigate.</summary>
    public static void Update()
    {
      if (!Attached)
        return;
      for (var round = 0; round < 10; round++)
      {
        var now = Chain(true);
        var gone = shown.Where(p => !now.Contains(p)).Reverse().ToList();
        var added = now.Where(p => !shown.Contains(p)).ToList();
        if (gone.Count == 0 && added.Count == 0)
          return;
        shown = now;
        foreach (var page in gone)
          page.SendDisappearing();
        foreach (var page in added)
        {
          // What a page's renderer does on attach; alerts wait for it.
          isPlatformEnabled.SetValue(page, true);
          WebViewRenderers.Attach(page);
          page.SendAppearing();
        }
      }
    }
  }
}
