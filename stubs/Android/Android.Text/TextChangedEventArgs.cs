// Stand-in for Android.Text.TextChangedEventArgs: the text after a TextView's text changed.
using System;

namespace Android.Text
{
  public class TextChangedEventArgs : EventArgs
  {
    public TextChangedEventArgs(string text)
    {
      Text = text;
    }

    public string Text { get; }
  }
}
