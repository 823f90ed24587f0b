/*
 * Plain employee record bound to forms and filled from database rows.
 */
using System.Web;

namespace MVC_Basic.Models
{
    public class Employee
    {
        public int EmpID { get; set; }
        public string EmpName { get; set; }
        public int salary { get; set; }
    }
}
