// The start program: plays the phone for the Android head; reads commands (tap TEXT, type FIELD TEXT, back, scroll, push KEY=VALUE ...) one a line from standard input.
using System;
using System.IO;

namespace AndroidHost
{
  public static class Program
  {
    public static void Main(string[] args)
    {
      // The screens go to standard output; what the app itself writes goes to standard error.
      var screen = new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
      Console.SetOut(Console.Error);

      // The phone's storage has a Documents folder, where the app saves the documents it downloads.
      Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify));

      var phone = new Phone();
      phone.Start();
      screen.WriteLine(phone.Screen());

      string line;
      while ((line = Console.ReadLine()) != null)
      {
        if (string.IsNullOrWhiteSpace(line))
          continue;
        screen.WriteLine();
        screen.WriteLine("> " + line.Trim());
        screen.WriteLine(phone.Run(line));
      }
    }
  }
}
