/*
 * Picks the toolbar title for a page from its StyleId string, mostly by looking up a fixed
 * localized key through ResourceHandler.GetPropertyValue. A few pages build the title from their
 * binding context instead, which must then be the matching view model. A null, empty or whitespace
 * id yields an empty string. An unknown id is written to the console and also yields an empty
 * string.
 */
using System;
using BrideLor.ViewModels;
using BrideLor.ViewModels.MyProfile;

namespace BrideLor
{
    public static class ToolbarTitleValue
    {
        public static string GetNewPageTitle(string pageStyleId, object bindingContext)
        {
            // Starting at the empty string means any path that assigns no title, including the
            // default case, returns empty rather than null.
            var pageTitle = string.Empty;
            if (String.IsNullOrWhiteSpace(pageStyleId))
                return pageTitle;

            // Ids are matched exactly and case-sensitively, as a C# string switch does, and any id
            // not listed goes to default.
            switch (pageStyleId)
            {
                case "PunchclockView":
                    pageTitle = ResourceHandler.GetPropertyValue("RecentPunches");
                    break;
                case "TimeCardSummary":
                    pageTitle = ResourceHandler.GetPropertyValue("lblTimeCardSummary");
                    break;
                case "PayView":
                    pageTitle = ResourceHandler.GetPropertyValue("tbPaycheck");
                    break;
                case "PayDetailsContainerView":
                    pageTitle = ResourceHandler.GetPropertyValue("PayStubDetails");
                    break;
                // Both paystub history ids share the vwPaystubsHistory key, so they always show
                // the same title.
                case "PaystubDocumentHistory":
                case "PaystubsHistory":
                    pageTitle = ResourceHandler.GetPropertyValue("vwPaystubsHistory");
                    break;
                case "TaxDocumentsView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblTaxDocument");
                    break;
                case "CalendarView":
                    pageTitle = ResourceHandler.GetPropertyValue("CalendarMenu");
                    break;
                // The existing time off page and the new time off page share the tbTimeOff key.
                case "TimeOffView":
                case "vwNewTimeOffView":
                    pageTitle = ResourceHandler.GetPropertyValue("tbTimeOff");
                    break;
                case "TimeOffDetailsView":
                    pageTitle = ResourceHandler.GetPropertyValue("titlePTODetails");
                    break;
                case "BenefitsView":
                    pageTitle = ResourceHandler.GetPropertyValue("BenefitsMenu");
                    break;
                case "BenefitDetailsView":
                    // If the binding context is not a BenefitDetailsViewModel, or its BenefitType
                    // is null or empty, the title falls back to a key read through GetControlValue
                    // rather than GetPropertyValue.
                    var bvm = bindingContext as BenefitDetailsViewModel;
                    pageTitle = !string.IsNullOrEmpty(bvm?.BenefitType)
                        ? bvm.BenefitType
                        : ResourceHandler.GetControlValue("AlertBenefitDetails");
                    break;
                case "SettingsView":
                    pageTitle = ResourceHandler.GetPropertyValue("vwSettings");
                    break;
                case "PushNotificationPreferencesView":
                    pageTitle = ResourceHandler.GetPropertyValue("PushNotificationPreferencesTitle");
                    break;
                case "HomePageView":
                    pageTitle = ResourceHandler.GetPropertyValue("HomeMenu");
                    break;
                case "FAQView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblFAQ");
                    break;
                case "vwPrivacyPolicy":
                    pageTitle = ResourceHandler.GetPropertyValue("lblPrivacyPolicy");
                    break;
                case "vwTermsOfUse":
                    pageTitle = ResourceHandler.GetPropertyValue("lblTermsOfUse");
                    break;
                case "vwWebView":
                    // Any page with the vwWebView id is titled from the change-password key,
                    // whatever it shows.
                    pageTitle = ResourceHandler.GetPropertyValue("lblChangePassword");
                    break;
                case "vwSSOWebView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblSSOLogin");
                    break;
                // Time card and time sheet pages each come in current, previous and details
                // variants, each with its own key.
                case "CurrentPayPeriodTimeCard":
                    pageTitle = ResourceHandler.GetPropertyValue("lblCurrentPayPeriodTimeCard");
                    break;
                case "PreviousPayPeriodTimeCard":
                    pageTitle = ResourceHandler.GetPropertyValue("lblPreviousPayPeriodTimeCard");
                    break;
                case "TimeCardDetails":
                    pageTitle = ResourceHandler.GetPropertyValue("lblTimeCardDetails");
                    break;
                case "CompanyDirectoryView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblCompanyDirectory");
                    break;
                case "MyDocumentsListView":
                    pageTitle = ResourceHandler.GetPropertyValue("MyDocuments");
                    break;
                case "DocumentView":
                    pageTitle = ResourceHandler.GetPropertyValue("DocumentDetails");
                    break;
                case "EmployeeProfileView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblEmployeeProfile");
                    break;
                case "MyProfileView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblMyProfile");
                    break;
                case "ManageTimeOffView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblManageTimeOff");
                    break;
                // The manage and new time off details pages share one key and therefore one title.
                case "ManageTimeOffDetailsView":
                case "NewTimeOffDetailsView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblManageTimeOffDetails");
                    break;
                case "TimeSheetSummaryView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblTimeSheetSummary");
                    break;
                case "CurrentPayPeriodTimeSheet":
                    pageTitle = ResourceHandler.GetPropertyValue("lblCurrentPayPeriodTimeSheet");
                    break;
                case "PreviousPayPeriodTimeSheet":
                    pageTitle = ResourceHandler.GetPropertyValue("lblPreviousPayPeriodTimeSheet");
                    break;
                case "TimeSheetDetails":
                    pageTitle = ResourceHandler.GetPropertyValue("lblTimeSheetDetails");
                    break;
                case "TasksAndNotificationsView":
                    pageTitle = ResourceHandler.GetPropertyValue("AlertsMenu");
                    break;
                case "TaskDetails":
                    pageTitle = ResourceHandler.GetPropertyValue("TaskDetails");
                    break;
                case "PendingChangesView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblPendingChanges");
                    break;
                case "NotificationDetails":
                    pageTitle = ResourceHandler.GetPropertyValue("NotificationDetails");
                    break;
                case "ManageEmployeesSwitcherView":
                    pageTitle = ResourceHandler.GetPropertyValue("ManageEmployees");
                    break;
                // Uses the same lblEmployeeProfile key as EmployeeProfileView, so both pages show
                // the same title.
                case "ManageEmployeeView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblEmployeeProfile");
                    break;
                case "CompanyNewsView":
                    pageTitle = ResourceHandler.GetPropertyValue("CompanyNews");
                    break;
                case "ArticleDetailsView":
                    pageTitle = ResourceHandler.GetPropertyValue("ArticleDetails");
                    break;
                case "vwFeedback":
                    pageTitle = ResourceHandler.GetPropertyValue("FeedbackMenu");
                    break;
                case "AboutAppView":
                    pageTitle = ResourceHandler.GetPropertyValue("AboutApp");
                    break;
                case "EmergencyContactsListView":
                    pageTitle = ResourceHandler.GetPropertyValue("EmergencyContacts");
                    break;
                case "vwRecognitionsList":
                    pageTitle = ResourceHandler.GetPropertyValue("lblRecognition");
                    break;
                case "ChatListView":
                    pageTitle = ResourceHandler.GetPropertyValue("lblChat");
                    break;
                case "vwImmunizationRecords":
                    // Expects the binding context to be an ImmunizationRecordsViewModel with
                    // EmployeeInfo set. The title depends on Util.Instance.SelectedClient, so the
                    // same record list is titled differently depending on which client is
                    // selected.
                    var imvm = bindingContext as ImmunizationRecordsViewModel;

                    if (imvm.EmployeeInfo.EmployeeUid == Util.Instance.SelectedClient.EmployeeUid)
                    {
                        // Two separate lookups are joined with one space, so the order is "My"
                        // then the label in every language.
                        pageTitle = ResourceHandler.GetPropertyValue("My") + " " +
                                    ResourceHandler.GetPropertyValue("ImmunizationAndTests");
                    }
                    else
                    {
                        // For a first name F the title is "F's " followed by the label; the
                        // possessive is a literal in code, not a resource key.
                        pageTitle = imvm.EmployeeInfo.FirstName + "'s " +
                                    ResourceHandler.GetPropertyValue("ImmunizationAndTests");
                    }
                    break;
                case "vwEditImmunizationOrTest":
                    // Expects an EditImmunizationViewModel; IsTestResult true gives the test
                    // result title, false the immunization record title.
                    var vm = bindingContext as EditImmunizationViewModel;

                    pageTitle = vm.IsTestResult
                        ? ResourceHandler.GetPropertyValue("TestResult")
                        : ResourceHandler.GetPropertyValue("ImmunizationRecord");
                    break;
                case "vwMyImage":
                    // The title is the image's file name taken from the binding context, which
                    // must be a MyImageViewModel, rather than a resource key.
                    pageTitle = (bindingContext as MyImageViewModel).FileName;
                    break;
                default:
                    // The unmatched id is logged so an untitled page can be traced.
                    Console.WriteLine("No title text for this styleid : " + pageStyleId);
                    break;
            }

            return pageTitle;
        }
    }
}
