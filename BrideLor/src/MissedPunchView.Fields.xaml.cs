// Named elements of MissedPunchView that its hand-kept InitializeComponent assigns (XamlG would declare them).
using Xamarin.Forms;

namespace BrideLor
{
    public partial class MissedPunchView
    {
        private Grid ActivityTypesContainer;
        /// <summary>
        /// The fields run in ordinal name order, capitals before lower case, which is why
        /// btnSubmitPunch and the sl fields come after WorkActivityType.
        /// </summary>
        private Button BreakActivityType;
        private CustomDatePicker DatePicker;
        private Label DayData;
        private Label DayLabel;
        private Label DepartmentData;
        private Label DepartmentLabel;
        private Button LunchActivityType;
        private StackLayout MainLayout;
        private Label MessageLabel;
        /// <summary>
        /// Typed as the page's own class. Like every field here, it holds null until
        /// InitializeComponent assigns it.
        /// </summary>
        private MissedPunchView MissedPunch;
        private ModalHeaderView ModalHeader;
        private Label NoteCharactersLeftLabel;
        private CustomEditor NoteEditor;
        private Label TimeData;
        private Label TimeLabel;
        private Button TransferActivityType;
        private Button WorkActivityType;
        private Button btnSubmitPunch;
        private TimePicker ctrlMissedPunchTimePicker;
        private ListView lvLaborCodes;
        private ScrollView scrollView;
        /// <summary>
        /// Day, Department and Time each have a StackLayout, a ListItem StackLayout, and a Label
        /// and Data Label pair; Message has the two layouts but only MessageLabel.
        /// </summary>
        private StackLayout slDay;
        private StackLayout slDayListItem;
        private StackLayout slDepartment;
        private StackLayout slDepartmentListItem;
        private StackLayout slMessage;
        private StackLayout slMessageListItem;
        private StackLayout slTime;
        private StackLayout slTimeListItem;
    }
}
