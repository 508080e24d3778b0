using System;
using System.Globalization;
using System.Threading.Tasks;
using Humanizer;
using BrideLor.Services;

namespace BrideLor
{
    /// <summary>
    /// API model for a task. It also has display properties, formatted with the culture of the app
    /// language at the time of construction.
    /// </summary>
    public class EmployeeTask
    {
        /// <summary>
        /// Captured once per instance. CultureInfo throws if BrideLorMainApp.Language is not a known
        /// culture name.
        /// </summary>
        private readonly CultureInfo _culture = new CultureInfo(BrideLorMainApp.Language);

        /// <summary>
        /// Gets or sets the unique target Task for this task.
        /// </summary>
        /// <value>The target Task for this task.</value>
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the unique correlation for this task.
        /// </summary>
        /// <value>The target correlation for this task.</value>
        public Guid CorrelationId { get; set; }
        
        /// <summary>
        /// Gets or sets the task type for this task.
        /// </summary>
        /// <value>The target task type for this task.</value>
        public string TaskType { get; set; }
        /// <summary>
        /// Gets or sets the task status for the task.
        /// </summary>
        /// <value>The task status for the task.</value>
        public string TaskStatus { get; set; }
        /// <summary>
        /// Gets or sets the description of the task.
        /// </summary>
        /// <value>The description for the task.</value>
        public string TaskDescription { get; set; }
        /// <summary>
        /// Gets or sets the date for the task.
        /// </summary>
        /// <value>The date for the task.</value>
        public DateTime TaskDateTime { get; set; }

        /// <summary>
        /// Gets the display date for the task.
        /// </summary>
        /// <value>The display date for the task.</value>
        public string DisplayTaskDateTime
        {
            // "d" is the culture's short date pattern.
            get { return TaskDateTime.ToString("d", _culture); }
        }
        
        /// <summary>
        /// Gets or sets the assigned date for the task.
        /// </summary>
        /// <value>The task assigned date for the task.</value>
        public DateTime TaskAssignedDateTime { get; set; }
        /// <summary>
        /// Gets the display assigned date for the task.
        /// </summary>
        /// <value>The display assigned date for the task.</value>
        public string DisplayTaskAssignedDateTime
        {
            // "g" is the culture's short date followed by its short time.
            get { return TaskAssignedDateTime.ToString("g", _culture); }
        }
        /// <summary>
        /// Gets or sets the default due date for the task.
        /// </summary>
        /// <value>The default due date for the task.</value>
        public DateTime DueDate { get; set; }
        /// <summary>
        /// Gets the display due date for the task.
        /// </summary>
        /// <value>The display due date for the task.</value>
        public string DisplayDueDate
        {
            get { return DueDate.ToString("d", _culture); }
        }
        /// <summary>
        /// Gets or sets the task initiator for the task.
        /// </summary>
        /// <value>The target for the task.</value>
        public Guid TaskInitiatorUserId { get; set; }
        /// <summary>
        /// Gets or sets the task initiator's name for the task.
        /// </summary>
        /// <value>The target for the task.</value>
        public string TaskInitiatorName { get; set; }
        /// <summary>
        /// Gets or sets the name of the employee the task was initiated for.
        /// </summary>
        /// <value>The assignee's name for the task.</value>
        public string TaskInitiatedForName { get; set; }
        /// <summary>
        /// Gets or sets the assigned name for the task.
        /// </summary>
        /// <value>The assigned name for the task.</value>
        public string AssignedToName { get; set; }
        /// <summary>
        /// Gets or sets the task Event Id.
        /// </summary>
        /// <value>The task event Id for the task.</value>
        public int EventId { get; set; }
        /// <summary>
        /// Gets or sets the task Event Description.
        /// </summary>
        /// <value>The task event description for the task.</value>
        public string EventDescription { get; set; }
        /// <summary>
        /// "-externalEventUrl" was added to the url param name for the scheme if it is a regular Zallaria Task
        /// and triggers the native listview to not display the task.
        /// If this task does not correspond to a native view task, the url is listed as they expect it.
        /// </summary>
        /// <value>The task event url for the task.</value>
        public string EventUrl { get; set; }
        /// <summary>
        /// Gets or sets the client Id.
        /// </summary>
        /// <value>The client id for the task.</value>
        public int? ClientId { get; set; }
        /// <summary>
        /// Gets or sets the client name.
        /// </summary>
        /// <value>The client name for the task.</value>
        public string ClientName { get; set; }
        /// <summary>
        /// Gets or sets the employee Id.
        /// </summary>
        /// <value>The employee id for the task.</value>
        public long EmployeeId { get; set; }
        public Guid? NewHireId {get;set;}
        
        public string Priority {get;set;}
        public string PriorityDisplayOrder {get;set;}

        public TaskTemplateType TemplateType { get; set; }

        public TaskDueStates TaskDueState { get; set; }

        #region Extended properties to separate our display logic out so we aren't setting up all our display values down in the cells
        /// <summary>
        /// Used only for due dates more than 10 days away. It holds the "Due" label, abbreviated
        /// weekday and month, ordinal day and year.
        /// </summary>
        private string DueDateHumanized
        {
            get
            {
                return $"{ResourceHandler.GetPropertyValue("Due")} {DueDate.ToString("ddd", _culture)}, {DueDate.ToString("MMM", _culture)} {DueDate.Day.Ordinalize()} {DueDate.ToString("yyyy", _culture)}";
            }
        }
        #endregion

        /// <summary>
        /// This is a computed property to try to accurately use Humanizer so we can centralize our actual Date logic here instead of at each UI Element.
        /// </summary>
        public string DueDateDisplay
        {
            // Reading this property also sets TaskDueState. TaskDueState therefore matches DueDate
            // only after this getter has run.
            get
            {
                // Whole calendar days; time of day is ignored on both sides. Tomorrow gives 1 and
                // yesterday gives -1.
                var daysLeft = (DueDate.Date - DateTime.Today).Days;

                if (daysLeft > 10)
                {
                    TaskDueState = TaskDueStates.DueDateGreaterThan10Days;

                    return DueDateHumanized;
                }

                var dueDateDisplay = "";

                if (daysLeft == 0) //today
                {
                    dueDateDisplay = ResourceHandler.GetPropertyValue("DueToday");
                }
                else if (daysLeft >= 0)
                {
                    dueDateDisplay = $"{ResourceHandler.GetPropertyValue("DueIn")} {daysLeft}{(daysLeft == 1 ? ResourceHandler.GetPropertyValue("lblDay").ToLower():ResourceHandler.GetPropertyValue("lblDays").ToLower())}!";
                }
                else
                {
                    dueDateDisplay = ResourceHandler.GetPropertyValue("PastDue"); 
                }
                
                // Today, tomorrow and past-due tasks fall in the first state. For example,
                // daysLeft 1 gives DueTodayOrPastDue, 5 gives DueIn10DaysOrLess, and 11
                // returns earlier with DueDateGreaterThan10Days.
                TaskDueState = daysLeft <= 1 ? TaskDueStates.DueTodayOrPastDue : TaskDueStates.DueIn10DaysOrLess;
                return dueDateDisplay;
            }
        }

        public string TaskTypeDisplay
        {
            get
            {
                // Case-sensitive match. Any other type shows EventDescription in upper case, which
                // throws if EventDescription is null.
                switch (TaskType)
                {
                    case "Manual":
                        return ResourceHandler.GetControlValue("Manual").ToUpper();
                    case "Task List":
                        return ResourceHandler.GetControlValue("TaskList").ToUpper();
                    default:
                        return EventDescription.ToUpper();
                }
            }
        }

        public string OnlineOnlyMessage
        {
            get
            {
                // Only GotoWeb templates get a type-specific message. Every other template gets
                // the default one.
                if (TemplateType == TaskTemplateType.GotoWeb)
                {
                    // Throws if TaskType is null. ToLower uses the current culture.
                    switch (TaskType.ToLower())
                    {
                        case "acknowledgement":
                            return ResourceHandler.GetPropertyValue("AcknowledgementOnlineOnly");
                        // Both spellings map to the same message.
                        case "enrolment":
                        case "enrollment":
                            return ResourceHandler.GetPropertyValue("EnrollmentOnlineOnly");
                        case "workflow":
                        case "workflow nonapproval":
                        case "platform workflow":
                            return ResourceHandler.GetPropertyValue("WorkflowOnlineOnly");
                        default:
                            return ResourceHandler.GetPropertyValue("DefaultOnlineOnly");
                    }
                }
                return ResourceHandler.GetPropertyValue("DefaultOnlineOnly");
            }
        }
    }

}
