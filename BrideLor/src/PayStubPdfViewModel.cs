/*
 * Holds a pay stub PDF URL and downloads it through DocumentHelper, returning the local file path
 * or null.
 */
using System.Threading.Tasks;
using BrideLor.ViewModels;

namespace BrideLor
{
    public class PayStubPdfViewModel : ViewModelBase
    {
        public string PdfUrl { get; set; }

        public async Task<string> DownloadPaystubPDF()
        {
            return await DocumentHelper.DownloadPaystubPDF(PdfUrl);
        }
    }
}
