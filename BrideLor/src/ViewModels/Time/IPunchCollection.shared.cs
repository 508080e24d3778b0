/*
 * A collection takes a punch through TryAddPunch, which reports no outcome to the caller.
 */
using BrideLor.Models.Time;

namespace BrideLor.ViewModels.Time
{
	public interface IPunchCollection
	{
		void TryAddPunch(Punch punch);
	}
}
