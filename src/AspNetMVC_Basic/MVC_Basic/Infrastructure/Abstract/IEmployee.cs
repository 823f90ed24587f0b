/*
 * Employee data operations used by the controller; writes return "success" when a row changed,
 * otherwise a message.
 */
using System.Collections.Generic;
using System.Web;
using MVC_Basic.Models;

namespace MVC_Basic.Infrastructure.Abstract
{
    interface IEmployee
    {
        List<Employee> GetEmployees();
        Employee GetEmployeesbyId(int EmpID);

        string DeleteEmployeesbyId(int EmpID);

        string updateEmployeesbyId(Employee emp);

        string InsertEmployee(Employee emp);
    }
}
