/*
 * Holds one CompanyDirectoryViewModel built from an optional directory configuration when
 * InitializeCompanyDirectoryContext runs. Until then the CompanyDirectoryViewModel property
 * returns null, and each later call replaces the model with a new one.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using BrideLor.Services.Factory;
using Xamarin.Forms;
using FFImageLoading;
using FFImageLoading.Forms;
using FFImageLoading.Work;
using FFImageLoading.Config;
using Microsoft.AppCenter.Crashes;
using BrideLor.Services;

namespace BrideLor
{
    public class CompanyDirectoryContext
    {
        CompanyDirectoryViewModel _companyDirectoryViewModel;

        public CompanyDirectoryViewModel CompanyDirectoryViewModel
        {
            get
            {
                return _companyDirectoryViewModel;
            }
        }

        public async Task InitializeCompanyDirectoryContext(DirectoryConfiguration config = null)
        {
            _companyDirectoryViewModel = new CompanyDirectoryViewModel(config);
        }
    }
}
