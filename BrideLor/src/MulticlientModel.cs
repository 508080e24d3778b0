/*
 * Holds an employee name and employee id, both kept as strings.
 */
namespace BrideLor
{
    public class MulticlientModel
    {
        public MulticlientModel()
        {
        }

		public string EmpName { get; set; }

		public string EmpId { get; set; }	
    }
}
