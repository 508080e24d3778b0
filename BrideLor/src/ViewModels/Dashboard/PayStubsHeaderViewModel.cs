/*
 * Immutable label and date text for the dashboard's next-paycheck header.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using BrideLor.ViewModels;

namespace BrideLor.ViewModels.Dashboard
{
    public class PayStubsHeaderViewModel : ViewModelBase
    {
        /// <summary>
        /// The parameterless form sets both values to empty strings, so bindings show nothing
        /// rather than null.
        /// </summary>
        public PayStubsHeaderViewModel()
        {
            NextPayDateHeader = string.Empty;
            NextPayDate = string.Empty;
        }

        public PayStubsHeaderViewModel(string nextPayDateHeader, string nextPayDate)
        {
            NextPayDateHeader = nextPayDateHeader;
            NextPayDate = nextPayDate;
        }

        public string NextPayDateHeader { get; }

        public string NextPayDate { get; }
    }
}
