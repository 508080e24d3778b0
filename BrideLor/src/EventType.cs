namespace BrideLor
{
    /// <summary>
    /// Event MessageType values.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Personal information manual event.
        /// </summary>
        ManualPersonal = 1,

        /// <summary>
        /// Direct deposit approval.
        /// </summary>
        DirectDepositApproval = 2,

        /// <summary>
        /// Tax information approval.
        /// </summary>
        TaxApproval = 3,

        /// <summary>
        /// Personal information approval.
        /// </summary>
        PersonalInformationApproval = 4,

        /// <summary>
        /// Contact information approval.
        /// </summary>
        ContactInformationApproval = 5,

        /// <summary>
        /// I9 information approval.
        /// </summary>
        I9InformationApproval = 6,

        /// <summary>
        /// Manual payroll.
        /// </summary>
        ManualPayroll = 7,

        /// <summary>
        /// Employee initiated personal info approval.
        /// </summary>
        PersonalInformationApprovalEmployee = 8,

        /// <summary>
        /// Employee initiated contact info approval.
        /// </summary>
        ContactInformationApprovalEmployee = 9,

        /// <summary>
        /// Employee initiated tax info approval.
        /// </summary>
        TaxApprovalEmployee = 10,

        /// <summary>
        /// Employee initiated direct deposit approval.
        /// </summary>
        DirectDepositApprovalEmployee = 11,

        /// <summary>
        /// Birthday celebration event.
        /// </summary>
        Birthday = 12,

        /// <summary>
        /// Anniversary celebration event.
        /// </summary>
        Anniversary = 13,

        /// <summary>
        /// Work visa expiration event.
        /// </summary>
        WorkVisaExpiration = 14,

        /// <summary>
        /// Alien Admission expiration event.
        /// </summary>
        AlienAdmissionNumberExpiration = 15,

        /// <summary>
        /// Employee course approval event.
        /// </summary>
        EmployeeCourseApproval = 16,

        /// <summary>
        /// Employee certification approval event.
        /// </summary>
        EmployeeCertificationApproval = 17,

        /// <summary>
        /// Employee education approval event.
        /// </summary>
        EmployeeEducationApproval = 18,

        /// <summary>
        /// Expiration event.
        /// </summary>
        CertificationExpiration = 22,

        /// <summary>
        /// Goal approval event.
        /// </summary>
        EmployeeGoalApproval = 23,

        /// <summary>
        /// Acknowledgement event.
        /// </summary>
        Acknowledgement = 25,

        /// <summary>
        /// Enrollment event.
        /// </summary>
        Enrollment = 26,

        /// <summary>
        /// Performance review approval event.
        /// </summary>
        ApprovePerformanceReview = 27,

        /// <summary>
        /// Performance review completion event.
        /// </summary>
        CompletePerformanceReview = 28,

        /// <summary>
        /// New hire approval event.
        /// </summary>
        NewHireApproval = 29,

        /// <summary>
        /// Employee new hire approval event.
        /// </summary>
        NewHireApprovalEmployee = 30,

        /// <summary>
        /// Acknowledge Performance Review
        /// </summary>
        AcknowledgePerformanceReview = 32,

        /// <summary>
        /// Termination Approval.
        /// </summary>
        TerminationApproval = 33,

        /// <summary>
        /// Employee Termination Approval.
        /// </summary>
        TerminationApprovalEmployee = 34,

        /// <summary>
        /// Employee Leave Of Absence Approval.
        /// </summary>
        LeaveOfAbsenceApproval = 35,

        /// <summary>
        /// Employee Employee Leave Of Absence Approval.
        /// </summary>
        LeaveOfAbsenceApprovalEmployee = 36,

        /// <summary>
        /// Employee status information approval.
        /// </summary>
        EmployeeStatusInformationApproval = 37,

        /// <summary>
        /// Employee employee status information approval.
        /// </summary>
        EmployeeStatusInformationApprovalEmployee = 38,

        /// <summary>
        /// Manual payroll from within Payroll application
        /// </summary>
        ManualPayrollInternal = 43,

        /// <summary>
        /// Platform workflow.
        /// </summary>
        PlatformWorkflow = 51,

        /// <summary>
        /// Feedback request.
        /// </summary>
        FeedbackRequest = 52
    }
}
