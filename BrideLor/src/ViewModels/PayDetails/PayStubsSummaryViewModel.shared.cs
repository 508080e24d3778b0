/*
 * A pay detail summary exposes read-only Header, Hours and Amount strings.
 */
using FormsToolkit;
using BrideLor.Models;
using BrideLor.Services;

namespace BrideLor.ViewModels.PayDetails
{
	public interface IPayDetailSummaryViewModel
	{
		string Header { get; }

		string Hours { get; }

		string Amount { get; }
	}
}
