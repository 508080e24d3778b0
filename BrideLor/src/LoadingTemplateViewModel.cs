/*
 * Builds the title and icon shown on a home tile while its feature is still loading. The
 * constructor runs one switch over the feature that fills the backing fields from localized
 * resources and fixed icon names. It flags the two clock-related tiles as punch tiles and sets
 * bottom padding from shared app-context flags for a few features. Unlike the error tile model, it
 * takes no network state and no home-tile view model.
 */
using BrideLor.ViewModels;

namespace BrideLor
{
    public class LoadingTemplateViewModel : ViewModelBase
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

        /// <summary>
        /// Only TimeCard and TimeSheet set this to true. Every other feature leaves it at the
        /// default false.
        /// </summary>
        bool _isPunchTile;
        public bool IsPunchTile
        {
            get { return _isPunchTile; }
            set
            {
                _isPunchTile = value;
                OnPropertyChanged(nameof(IsPunchTile));
            }
        }

        /// <summary>
        /// Starts true in LoadData and changes only for Pay, ManageTimeOff and
        /// ManageTimeCardApprovals. It raises no change notification.
        /// </summary>
        public bool HasBottomPadding { get; set; }

        public LoadingTemplateViewModel(AppConstants.AppFeature feature)
        {
            LoadData(feature);
        }

        /// <summary>
        /// Fields are written directly, so no property-change events fire. _imageName is not
        /// assigned for ManageTimeOff, ManageTimeCardApprovals or ViewAllPeople, so those tiles
        /// keep a null ImageName.
        /// </summary>
        void LoadData(AppConstants.AppFeature feature)
        {
            HasBottomPadding = true;
            switch (feature)
            {          
                case AppConstants.AppFeature.TimeCard:
                    // HasTimeCard picks between the time card and punch clock titles, and both
                    // variants use the punch clock icon.
                    _title = Util.Instance.AppContext.HasTimeCard ? ResourceHandler.GetPropertyValue("lblTimeCard") : ResourceHandler.GetPropertyValue("lblPunchclock");
                    _imageName = "icon_punchclock";
                    _isPunchTile = true;
                    break;
                case AppConstants.AppFeature.TimeSheet:
                    _title = ResourceHandler.GetPropertyValue("TimeSheetMenu");
                    _imageName = "icon_punchclock";
                    _isPunchTile = true;
                    break;
                case AppConstants.AppFeature.Pay:
                    _title = ResourceHandler.GetPropertyValue("tbPaycheck");
                    _imageName = "icon_pay";

                    // Padding is dropped when the user has PayActiv. For example, HasPayActiv true
                    // gives HasBottomPadding false.
                    HasBottomPadding = !Util.Instance.AppContext.HasPayActiv;
                    break;
                case AppConstants.AppFeature.Recognition:
                    _title = ResourceHandler.GetPropertyValue("lblRecognition");
                    _imageName = "recognition_gray";
                    break;
                case AppConstants.AppFeature.Calendar:
                    // While loading, Calendar uses the next-shift label, whereas the error tile
                    // for Calendar uses a different title key.
                    _title = ResourceHandler.GetPropertyValue("lblNextShift");
                    _imageName = "icon_calendar_gray";
                    break;
                case AppConstants.AppFeature.TimeOff:
                    _title = ResourceHandler.GetPropertyValue("tbTimeOff");
                    _imageName = "icon_nondate";
                    break;
                case AppConstants.AppFeature.ManageTimeOff:
                    _title = ResourceHandler.GetPropertyValue("tbManageTimeOff");

                    // Padding is kept only when employee management is visible and My Team is not.
                    // Any other combination gives false.
                    HasBottomPadding = Util.Instance.AppContext.ManageEmployeesVisible && !Util.Instance.AppContext.ManageMyTeamVisible;
                    break;
                case AppConstants.AppFeature.ManageTimeCardApprovals:
                    _title = ResourceHandler.GetPropertyValue("ManageTimeCardApprovals");

                    HasBottomPadding = !Util.Instance.AppContext.ManageTimeOffVisible && !Util.Instance.AppContext.ManageEmployeesVisible;
                    break;
                case AppConstants.AppFeature.Benefits:
                // Bswift falls through to share the Benefits title and icon.
                case AppConstants.AppFeature.Bswift:
                    _title = ResourceHandler.GetPropertyValue("lblMyBenefits");
                    _imageName = "icon_benefits_gray";
                    break;
                case AppConstants.AppFeature.CompanyLearning:
                    _title = ResourceHandler.GetPropertyValue("lblCompanyLearning");
                    _imageName = "icon_learning_grey";
                    break;
                case AppConstants.AppFeature.Ximble:
                    _title = ResourceHandler.GetPropertyValue("XimbleMenu");
                    _imageName = "icon_zallaria_scheduling_gray";
                    break;
                case AppConstants.AppFeature.CompanyDirectory:
                    _title = ResourceHandler.GetPropertyValue("lblCompanyDirectory");
                    _imageName = "icon_company_grey";
                    break;
                case AppConstants.AppFeature.MyDocuments:
                    _title = ResourceHandler.GetPropertyValue("MyDocuments");
                    _imageName = "icon_mydocuments_gray";
                    break;
                case AppConstants.AppFeature.ManageEmployees:
                    // Both permissions give MyTeam, and HasManageEmployees alone gives
                    // ManagePeople. Without HasManageEmployees neither branch runs, so the title
                    // stays null while the icon is still set.
                    if (Util.Instance.AccessPermissions.HasManageMyTeam && Util.Instance.AccessPermissions.HasManageEmployees)
                    {
                        _title = ResourceHandler.GetPropertyValue("MyTeam");
                    }
                    else if (Util.Instance.AccessPermissions.HasManageEmployees && !Util.Instance.AccessPermissions.HasManageMyTeam)
                    {
                        _title = ResourceHandler.GetPropertyValue("ManagePeople");
                    }
                    _imageName = "icon_managetimeoff_tile";
                    break;
                case AppConstants.AppFeature.ViewAllPeople:
                    _title = ResourceHandler.GetPropertyValue("ViewAllPeople");
                    HasBottomPadding = true;
                    break;
                case AppConstants.AppFeature.CompanyNews:
                    _title = ResourceHandler.GetPropertyValue("CompanyNews");
                    _imageName = "icon_company_news_gray";
                    break;
                case AppConstants.AppFeature.ATS:
                    _title = ResourceHandler.GetPropertyValue("ATS");
                    _imageName = "icon_recruiting_gray";
                    break;
                // Any feature not listed, including PayActiv, gets the generic Loading title and
                // the feedback icon.
                default:
                    _title = ResourceHandler.GetPropertyValue("Loading");
                    _imageName = "feedback_icon";
                    break;
            }
        }
    }
}
