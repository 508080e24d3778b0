/*
 * Reacts to a tap on one benefits resource entry. A provider phone number is dialed through the
 * platform phone dialer, and any other link is opened through the benefits resource web view
 * service. The constructor substitutes an empty model for null, so the read-only properties never
 * dereference null.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using BrideLor.Interfaces;
using Xamarin.Forms;
using BrideLor.ViewModels;

namespace BrideLor.ViewModels.Benefits
{
    public class BenefitDetailsResourceViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the string "ProviderPhoneNumber". A model whose ResourceName equals it exactly is
        /// treated as a phone number rather than a web address.
        /// </summary>
        private const string ProviderPhoneNumber = nameof(ProviderPhoneNumber);
        private readonly BenefitDetailsResource _model;
        private readonly ICommand _openResourceCommand;

        public BenefitDetailsResourceViewModel(BenefitDetailsResource model)
        {
            _model = model ?? new BenefitDetailsResource();
            // The command ignores its parameter and always runs LoadLink.
            _openResourceCommand = new Command(param => LoadLink());
        }

        public BenefitDetailsResource Model
        {
            get => _model;
        }

        public ICommand OpenResourceCommand { get => _openResourceCommand; }

        public string ResourceName { get => Model.ResourceName; }

        public string ResourceUrl { get => Model.Url; }

        private void LoadLink()
        {
            // Acts only when the model is not flagged as a resource and has a non-blank Url;
            // otherwise the tap does nothing.
            if (!_model.IsResource && !string.IsNullOrWhiteSpace(_model.Url))
            {
                IPhoneDialer phoneDialer = DependencyService.Get<IPhoneDialer>();
                IBenefitsResource benefitsResource = DependencyService.Get<IBenefitsResource>();
                if (_model.ResourceName == ProviderPhoneNumber)
                {
                    // Strips spaces, dashes, dots, parentheses and plus signs, so "+1 (800)
                    // 555-0100" is dialed as "18005550100".
                    var text = _model.Url.Replace(" ", string.Empty).Replace("-", string.Empty).Replace(".", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace("+", string.Empty);
                    phoneDialer.DialPhone(text);
                }
                else
                {
                    try
                    {
                        // A failure while loading the web view is logged instead of being thrown
                        // to the command.
                        benefitsResource.LoadWebView(_model.Url);
                    }
                    catch (Exception e)
                    {
                        Logger.ReportException(e);
                    }
                }
            }
        }
    }
}
