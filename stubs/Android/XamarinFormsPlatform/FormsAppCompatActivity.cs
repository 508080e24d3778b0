// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: hosts the Forms application and passes the activity lifecycle and the back key on to it.
using System.ComponentModel;
using FormsApplication = Xamarin.Forms.Application;

namespace Xamarin.Forms.Platform.Android
{
  public class FormsAppCompatActivity : global::Android.App.Activity
  {
    FormsApplication application;
    readonly ModalNavigation modalNavigation = new ModalNavigation();
    bool started;
    bool paused;

    public static int ToolbarResource { get; set; }

    public static int TabLayoutResource { get; set; }

    protected void LoadApplication(FormsApplication application)
    {
      if (this.application != null)
        this.application.PropertyChanged -= ApplicationPropertyChanged;
      this.application = application;
      FormsApplication.Current = application;
      application.NavigationProxy.Inner = modalNavigation;
      application.PropertyChanged += ApplicationPropertyChanged;
    }

    protected override void OnStart()
    {
      base.OnStart();
      if (!started)
      {
        started = true;
        application?.SendStart();
      }
    }

    protected override void OnResume()
    {
      base.OnResume();
      // The pages get Appearing once the activity is on screen.
      ShownPages.Attached = true;
      if (paused)
      {
        paused = false;
        application?.SendResume();
      }
    }

    protected override void OnPause()
    {
      base.OnPause();
      paused = true;
      application?.SendSleep();
    }

    public override void OnBackPressed()
    {
      var top = ShownPages.Top;
      if (application == null || top == null)
      {
        base.OnBackPressed();
        return;
      }

      // An open drawer closes first.
      foreach (var page in ShownPages.Chain())
        if (page is FlyoutPage flyout && flyout.IsPresented)
        {
          flyout.IsPresented = false;
          return;
        }

      if (top.SendBackButtonPressed())
        return;

      if (application.MainPage.Navigation.ModalStack.Count > 0)
        application.MainPage.Navigation.PopModalAsync();
      else
        base.OnBackPressed();
    }

    void ApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName != nameof(FormsApplication.MainPage))
        return;

      // A new main page gets a fresh platform, so the modal pages over the old one are gone.
      modalNavigation.Clear();
    }
  }
}
