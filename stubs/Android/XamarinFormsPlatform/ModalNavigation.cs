// Stand-in for the Android platform's modal navigation: the modal stack of the window, where a pop takes the page off at once but finishes a main-loop turn later, as after the device's animation.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms.Platform.Android
{
  class ModalNavigation : INavigation
  {
    readonly List<Page> modals = new List<Page>();

    public IReadOnlyList<Page> ModalStack => modals;

    public IReadOnlyList<Page> NavigationStack => new List<Page>();

    public void Clear() => modals.Clear();

    public Task PushModalAsync(Page page) => PushModalAsync(page, true);

    /// <summary>
    /// The animated argument is ignored and the page is only added to the list, so the task is
    /// already finished, whereas the Android platform awaits presenting the page's view before its
    /// task completes.
    /// </summary>
    public Task PushModalAsync(Page page, bool animated)
    {
      modals.Add(page);
      return Task.CompletedTask;
    }

    public Task<Page> PopModalAsync() => PopModalAsync(true);

    public Task<Page> PopModalAsync(bool animated)
    {
      var page = modals[modals.Count - 1];
      modals.RemoveAt(modals.Count - 1);
      var done = new TaskCompletionSource<Page>();
      MainThread.Post(() => done.SetResult(page));
      return done.Task;
    }

    public void InsertPageBefore(Page page, Page before) => throw new InvalidOperationException("InsertPageBefore is not supported globally on Android, please use a NavigationPage.");

    public Task<Page> PopAsync() => PopAsync(true);

    public Task<Page> PopAsync(bool animated) => throw new InvalidOperationException("PopAsync is not supported globally on Android, please use a NavigationPage.");

    public Task PopToRootAsync() => PopToRootAsync(true);

    public Task PopToRootAsync(bool animated) => throw new InvalidOperationException("PopToRootAsync is not supported globally on Android, please use a NavigationPage.");

    public Task PushAsync(Page page) => PushAsync(page, true);

    public Task PushAsync(Page page, bool animated) => throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");

    public void RemovePage(Page page) => throw new InvalidOperationException("RemovePage is not supported globally on Android, please use a NavigationPage.");
  }
}
