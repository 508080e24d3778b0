/*
 * Builds the title, message and icon for a home tile whose feature failed to load, chosen by app
 * feature. The constructor runs a single switch that fills these from localized resources. It
 * swaps in one shared network-error message whenever the app reports the network as unreachable.
 * It also decides whether the tile keeps bottom padding, using flags on the shared app context for
 * a few features.
 */
using BrideLor.ViewModels;

namespace BrideLor
{
    public class ErrorTemplateViewModel : ViewModelBase
    {
        string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                OnPropertyChanged(nameof(ErrorMessage));
            }
        }

        string _imageName;
        public string ImageName
        {
            get { return _imageName; }
            set
            {
                _imageName = value;
                OnPropertyChanged(nameof(ImageName));
            }
        }

        HomeTileViewModel _homeTileViewModel;
        public HomeTileViewModel HomeTileVM
        {
            get { return _homeTileViewModel; }
            set
            {
                _homeTileViewModel = value;
                OnPropertyChanged(nameof(HomeTileVM));
            }
        }

        /// <summary>
        /// Unlike the other properties it raises no change notification. It is only set inside
        /// LoadData.
        /// </summary>
        public bool HasBottomPadding { get; set; }
        /// <summary>
        /// The tile view model goes straight into the field, bypassing the setter, so no
        /// PropertyChanged fires while the object is still being built.
        /// </summary>
        public ErrorTemplateViewModel(AppConstants.AppFeature feature, HomeTileViewModel homeTileViewModel)
        {
            _homeTileViewModel = homeTileViewModel;
            LoadData(feature);
        }

        /// <summary>
        /// Writes the backing fields directly rather than through the setters, so no change events
        /// are raised. The values stay as set here unless a setter is called later.
        /// </summary>
        void LoadData(AppConstants.AppFeature feature)
        {
            // Every feature shows the same error icon. Padding starts true, and only Pay,
            // ManageTimeOff and ManageTimeCardApprovals change it.
            _imageName = "Icon_LineError";
            HasBottomPadding = true;
            switch (feature)
            {
                case AppConstants.AppFeature.TimeCard:
                    // Title and message both follow HasTimeCard: true gives the time card strings,
                    // false gives the punch clock ones.
                    _title = Util.Instance.AppContext.HasTimeCard ? ResourceHandler.GetPropertyValue("lblTimeCard") : ResourceHandler.GetPropertyValue("lblPunchclock");
                    var clockErrorMessage = Util.Instance.AppContext.HasTimeCard ? ResourceHandler.GetPropertyValue("msgTimeCardTileError") : ResourceHandler.GetPropertyValue("msgPunchTileError");
                    // When the network is unreachable, the feature-specific message is replaced by
                    // msgTileNetworkError. Every case below follows this same pattern.
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? clockErrorMessage : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.TimeSheet:
                    _title = ResourceHandler.GetPropertyValue("TimeSheetMenu");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgTimeSheetTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.Pay:
                    _title = ResourceHandler.GetPropertyValue("tbPaycheck");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgPayTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");

                    // Padding is dropped when the user has PayActiv. For example, HasPayActiv true
                    // gives HasBottomPadding false.
                    HasBottomPadding = !Util.Instance.AppContext.HasPayActiv;
                    break;
                case AppConstants.AppFeature.Recognition:
                    _title = ResourceHandler.GetPropertyValue("lblRecognition");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgRecognitionsTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.PayActiv:
                    // This title is a literal rather than a resource lookup, so it reads the same
                    // in every language.
                    _title = "PayActiv";
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgPayActivTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.Calendar:
                    _title = ResourceHandler.GetPropertyValue("tileCalendarTitle");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgCalendarTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.TimeOff:
                    _title = ResourceHandler.GetPropertyValue("tbTimeOff");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgTimeOffTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.ManageTimeOff:
                    _title = ResourceHandler.GetPropertyValue("tbManageTimeOff");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgManageTimeOffTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");

                    // Padding is kept only when employee management is visible and My Team is not.
                    // True and false gives true; any other pair gives false.
                    HasBottomPadding = Util.Instance.AppContext.ManageEmployeesVisible && !Util.Instance.AppContext.ManageMyTeamVisible;
                    break;
                case AppConstants.AppFeature.ManageTimeCardApprovals:
                    _title = ResourceHandler.GetPropertyValue("ManageTimeCardApprovals");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgManageTimeCardApprovalTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");

                    // Padding is kept only when neither ManageTimeOffVisible nor
                    // ManageEmployeesVisible is set. Either one being true removes it.
                    HasBottomPadding = !Util.Instance.AppContext.ManageTimeOffVisible && !Util.Instance.AppContext.ManageEmployeesVisible;
                    break;
                case AppConstants.AppFeature.Benefits:
                    _title = ResourceHandler.GetPropertyValue("lblMyBenefits");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgBenefitsTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.CompanyDirectory:
                    _title = ResourceHandler.GetPropertyValue("lblCompanyDirectory");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgDirectoryTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.MyDocuments:
                    _title = ResourceHandler.GetPropertyValue("MyDocuments");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgMyDocumentsTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.CompanyNews:
                    _title = ResourceHandler.GetPropertyValue("CompanyNews");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgCompanyNewsTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                case AppConstants.AppFeature.ATS:
                    _title = ResourceHandler.GetPropertyValue("ATS");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgATSTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
                // Features without a case here, such as Bswift, Ximble, CompanyLearning or
                // ManageEmployees, get the generic unknown-error title and message.
                default:
                    _title = ResourceHandler.GetPropertyValue("UnknownLoadingError");
                    _errorMessage = BrideLorMainApp.IsNetworkReachable ? ResourceHandler.GetPropertyValue("msgUnknownTileError") : ResourceHandler.GetPropertyValue("msgTileNetworkError");
                    break;
            }
        }
    }
}
