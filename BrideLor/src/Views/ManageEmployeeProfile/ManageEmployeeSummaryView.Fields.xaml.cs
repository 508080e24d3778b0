/*
 * Declares private fields for the managed employee summary page's named labels and grids. Most
 * come in pairs of a caption label and a value label: position, department, status type, work
 * email, work and mobile phone, and address.
 */
using Xamarin.Forms;

namespace BrideLor.Views.ManageEmployeeProfile
{
    public partial class ManageEmployeeSummaryView
    {
        private Label positionLabel;
        private Label jobTitle;
        /// <summary>
        /// grPersonalData and grContactData are the only grids; every other field here is a Label.
        /// </summary>
        private Grid grPersonalData;
        private Label departmentLabel;
        private Label department;
        private Label statusTypeLabel;
        private Label statusType;
        private Label contactInfoLabel;
        private Grid grContactData;
        private Label workEmailLabel;
        private Label workEmail;
        private Label workPhoneLabel;
        private Label workPhone;
        private Label mobilePhoneLabel;
        private Label mobilePhone;
        private Label addressLabel;
        private Label addressLine1;
        private Label addressLine2;
        private Label immunizationsLabel;
    }
}
