/*
 * Carries the title, URL and request headers for a web view dialog, all fixed at construction.
 * Headers keeps the caller's dictionary instance, so later changes to that dictionary show
 * through.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using BrideLor.ViewModels;

namespace BrideLor.ViewModels.Controls
{
    public class WebViewDialogViewModel : ViewModelBase
    {
        public WebViewDialogViewModel(string title, string url, Dictionary<string, string> headers)
        {
            Title = title;
            Url = url;
            Headers = headers;
        }
        
        public string Title { get; }

        public string Url { get; }

        public Dictionary<string, string> Headers { get; }
    }
}
