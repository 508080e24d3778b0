/*
 * Registered as the Android IActivityIndicator. Showing and hiding only flip the static IsShowing
 * flag, which every instance shares.
 */
using System;
using BrideLor;
using BrideLor.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(ActivityIndicatorDependencyService))]
namespace BrideLor.Droid
{
	/// <summary>
	/// The busy indicator the pages show over themselves while they wait for the server.
	/// </summary>
	public class ActivityIndicatorDependencyService : IActivityIndicator
	{
		public static bool IsShowing { get; private set; }

		public void ShowActivityIndicator()
		{
			IsShowing = true;
		}

		public void HideActivityIndicator()
		{
			IsShowing = false;
		}

		/// <summary>
		/// Shows the indicator and returns a handle whose Dispose hides it, so a using block hides
		/// it even when the wrapped code throws. Nested uses are not counted: the first dispose
		/// hides it.
		/// </summary>
		public IDisposable UseActivityIndicator()
		{
			ShowActivityIndicator();
			return new Hider(this);
		}

		class Hider : IDisposable
		{
			readonly ActivityIndicatorDependencyService _indicator;

			public Hider(ActivityIndicatorDependencyService indicator)
			{
				_indicator = indicator;
			}

			public void Dispose()
			{
				_indicator.HideActivityIndicator();
			}
		}
	}
}
