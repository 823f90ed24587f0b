/*
 * Implements IEmployee with SQL Server stored procedures, opening a new connection from the
 * "constring" app setting in every method. Reads fill a DataTable through SqlDataAdapter and map
 * the EmpID, EmpName and EmpSalary columns onto Employee objects, letting database errors
 * propagate to the caller. Writes run ExecuteNonQuery and turn the affected-row count into
 * "success" or a "not ..." string. When a write fails, they return the exception message instead
 * of throwing. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using MVC_Basic.Infrastructure.Abstract;
using MVC_Basic.Models;

namespace MVC_Basic.Infrastructure.Repository
{
    public class ModelEmployeerepository : IEmployee
    {
        public List<Employee> GetEmployees()
        {
            List<Employee> lst = new List<Employee>();
            SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["constring"]);
            SqlCommand com = new SqlCommand("sp_getdetails", con);
            com.CommandType = CommandType.StoredProcedure;
            DataTable dt = new DataTable();
            // Fill opens and closes the connection itself, which is why no Open call appears here.
            SqlDataAdapter da = new SqlDataAdapter(com);
            try
            {
                da.Fill(dt);
                // With no rows the empty list is returned, never null.
                if(dt.Rows.Count >0)
                {
                    foreach(DataRow dr in dt.Rows)
                    {
                        Employee emp = new Employee();
                        emp.EmpID = Convert.ToInt32(dr["EmpID"]);
                        emp.EmpName = dr["EmpName"].ToString();
                        // The model's salary comes from the EmpSalary column; a DBNull there makes
                        // Convert.ToInt32 throw.
                        emp.salary = Convert.ToInt32(dr["EmpSalary"]);
                        lst.Add(emp);
                    }
                }
                return lst;

            }
            catch (Exception)
            {
                // Rethrows the caught exception unchanged with its original stack trace.
                throw;
            }
        }
        public Employee GetEmployeesbyId(int EmpID)
        {
            SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["constring"]);
            SqlCommand com = new SqlCommand("sp_getdetails_id", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@EmpID", EmpID);
            SqlDataAdapter da = new SqlDataAdapter(com);
            DataTable dt = new DataTable();
            // Created up front, so an unknown EmpID yields an Employee with EmpID 0, a null name
            // and salary 0 rather than null.
            Employee emp = new Employee();
            try
            {
                da.Fill(dt);
                // Only the first row is read if the procedure returns several.
                if (dt.Rows.Count > 0)
                {
                    emp.EmpID = Convert.ToInt32(dt.Rows[0]["EmpID"]);
                    emp.EmpName = dt.Rows[0]["EmpName"].ToString();
                    emp.salary = Convert.ToInt32(dt.Rows[0]["EmpSalary"]);

                }
            }
            catch (Exception)
            {
                throw;
            }
            return emp;
        }

        public string DeleteEmployeesbyId(int EmpID)
        {
            SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["constring"]);
            SqlCommand com = new SqlCommand("sp_deletedetails", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@EmpID", EmpID);
            string msg = string.Empty;
            try
            {
                // Unlike the reads, ExecuteNonQuery needs an explicitly opened connection.
                con.Open();
                int result = com.ExecuteNonQuery();
                con.Close();
                // result is the rows-affected count: 1 for one deleted row gives "success", while
                // 0 or -1 gives "not deleted".
                if (result > 0) { msg = "success"; }
                else { msg = "not deleted"; }
            }
            catch (Exception ex)
            {
                // The error text becomes the return value, which the controller shows in
                // ViewBag.msg.
                msg = ex.Message;
            }
            return msg;
        }

        public string updateEmployeesbyId(Employee emp)
        {
            SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["constring"]);
            SqlCommand com = new SqlCommand("sp_updatedetails", con);
            com.CommandType = CommandType.StoredProcedure;
            // EmpID selects the row; name and salary are the new values.
            com.Parameters.AddWithValue("@EmpID", emp.EmpID);
            com.Parameters.AddWithValue("@EmpName", emp.EmpName);
            com.Parameters.AddWithValue("@EmpSalary", emp.salary);
            string msg = string.Empty;
            try
            {
                con.Open();
                int result = com.ExecuteNonQuery();
                con.Close();
                // Same count rule as delete: above zero means "success".
                if (result > 0) { msg = "success"; }
                else { msg = "not updated"; }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return msg;
        }

        public string InsertEmployee(Employee emp)
        {
            SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["constring"]);
            SqlCommand com = new SqlCommand("sp_insertdetails", con);
            com.CommandType = CommandType.StoredProcedure;
            // EmpID isn't sent; only name and salary go to the procedure.
            com.Parameters.AddWithValue("@EmpName", emp.EmpName);
            com.Parameters.AddWithValue("@EmpSalary", emp.salary);
            string msg = string.Empty;
            try
            {
                con.Open();
                int result = com.ExecuteNonQuery();
                con.Close();
                if (result > 0) { msg = "success"; }
                else { msg = "not inserted"; }
            }
            catch (Exception ex)
            {
                // Failures are reported as the exception message, not thrown.
                msg = ex.Message;
            }
            return msg;
        }
    }
}
