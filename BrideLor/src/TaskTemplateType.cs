/// <summary>
/// Task template kinds, pinned to values 0 to 4 regardless of order.
/// </summary>
public enum TaskTemplateType
{
    NoDetails = 0,
    Feedback = 1,
    Workflow = 2,
    GotoWeb = 3,
    Acknowledge = 4
}
