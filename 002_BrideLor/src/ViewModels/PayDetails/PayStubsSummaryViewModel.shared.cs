using FormsToolkit;
using BrideLor.Models;
using BrideLor.Resx;
using BrideLor.Services;
using BrideLor.Utilities;

namespace BrideLor.ViewModels.PayDetails
{
	/// <summary>
	/// All three are strings, so hours and money are formatted before they reach this interface.
	/// </summary>
	public interface IPayDetailSummaryViewModel
	{
		string Header { get; }

		string Hours { get; }

		string Amount { get; }
	}
}
