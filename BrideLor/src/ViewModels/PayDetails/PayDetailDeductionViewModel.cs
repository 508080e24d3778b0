/*
 * Wraps one deduction's key and value for display, and supplies an upper-cased "lblAmount"
 * resource string as the amount heading.
 */
using BrideLor.Helpers;
using System;

namespace BrideLor.ViewModels.PayDetails
{
    public class PayDetailDeductionViewModel : ViewModelBase
    {
        /// <summary>
        /// The null-conditional call gives a null heading, not an exception, when the resource
        /// lookup returns null.
        /// </summary>
        public string AmountLabel => ResourceHandler.GetPropertyValue("lblAmount")?.ToUpper();
        public string DeductionKey { get; }
        public string Value { get; }

        public PayDetailDeductionViewModel(string deductionKey, string value)
        {
            DeductionKey = deductionKey;
            Value = value;
        }
    }
}
