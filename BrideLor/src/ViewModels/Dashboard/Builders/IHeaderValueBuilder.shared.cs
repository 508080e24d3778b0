/*
 * BuildAsync produces a header value of type TResult asynchronously.
 */
using System.Threading.Tasks;

namespace BrideLor.ViewModels.Dashboard.Builders
{
    public interface IHeaderValueBuilder<TResult>
    {
        Task<TResult> BuildAsync();
    }
}
