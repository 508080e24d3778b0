// Stand-in for Android.App.FragmentManager: hands out transactions; fragments are remembered by tag.
using System.Collections.Generic;

namespace Android.App
{
  public class FragmentManager : Java.Lang.Object
  {
    internal readonly Dictionary<string, Fragment> Fragments = new Dictionary<string, Fragment>();

    internal FragmentManager(Activity owner)
    {
      Owner = owner;
    }

    internal Activity Owner { get; }

    public virtual FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

    public virtual Fragment FindFragmentByTag(string tag) => tag != null && Fragments.TryGetValue(tag, out var f) ? f : null;
  }

  public class FragmentTransaction : Java.Lang.Object
  {
    internal FragmentTransaction(FragmentManager manager)
    {
      FragmentManager = manager;
    }

    public FragmentManager FragmentManager { get; }

    /// <summary>
    /// Removal happens at once here rather than on Commit as in Android, and Commit and
    /// AddToBackStack do nothing.
    /// </summary>
    public virtual FragmentTransaction Remove(Fragment fragment)
    {
      foreach (var pair in new List<KeyValuePair<string, Fragment>>(FragmentManager.Fragments))
        if (pair.Value == fragment)
          FragmentManager.Fragments.Remove(pair.Key);
      return this;
    }

    public virtual FragmentTransaction AddToBackStack(string name) => this;

    public virtual int Commit() => 0;
  }

  public class Fragment : Java.Lang.Object
  {
    public Activity Activity { get; internal set; }
  }
}
