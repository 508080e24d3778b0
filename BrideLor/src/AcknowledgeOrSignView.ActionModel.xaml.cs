/*
 * Adds ITapLock to the partial page and defines a model holding a signature string and an
 * acknowledgement flag.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class AcknowledgeOrSignView : ContentPage, ITapLock
    {
#pragma warning disable 0169, 0649
    }

    public class AcknowledgeOrSignActionModel
    {
        public string Signature
        {
            get; set;
        }

        /// <summary>
        /// Starts true, so a new model reads as acknowledged until code sets it false.
        /// </summary>
        public bool IsAcknowledged { get; set; } = true;
    }
#pragma warning restore 0169, 0649
}
