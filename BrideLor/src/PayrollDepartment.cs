/*
 * Plain mutable record for one payroll department, with no logic, validation or change
 * notification of its own.
 */
namespace BrideLor
{
    public class PayrollDepartment
    {
        public long Uid { get; set; }
        public double Code { get; set; }
        public string Description { get; set; }
        public int ClientId { get; set; }
        public string CodeAndDescription { get; set; }
        public int Level { get; set; }
        public long ParentUid { get; set; }
        public bool IsSelected { get; set; }
    }
}
