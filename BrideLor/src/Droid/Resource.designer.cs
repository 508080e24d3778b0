#pragma warning disable 1591

namespace BrideLor.Droid
{
	/// <summary>
	///  Fake resource class to satisfy the XA1014 error that occurs when referencing the <c>Xamarin.Android.Support.Design</c> NuGet v27.0.2 or newer.
	/// </summary>
	public partial class Resource
	{
	}
}
#pragma warning restore 1591
