/*
 * Handles the employee pages by passing route or form input to an IEmployee repository and picking
 * a view from its answer. Reads give the fetched model to the view. Writes compare the returned
 * string to "success" ignoring case. On a match they redirect to Index; otherwise they put the
 * string in ViewBag.msg and render the action's view without a model.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MVC_Basic.Models;
using MVC_Basic.Infrastructure.Repository;
using MVC_Basic.Infrastructure.Abstract;

namespace MVC_Basic.Controllers
{
    public class EmployeeController : Controller
    {
        /// <summary>
        /// MVC builds a new controller for each request, so each request also gets its own
        /// repository and nothing is shared between requests.
        /// </summary>
        IEmployee emp = new ModelEmployeerepository();

        [HttpGet]
        public ActionResult Index()
        {
            List<Employee> lstemp = emp.GetEmployees();
            return View(lstemp);
        }

        [HttpGet]
        public ActionResult Details(string EmpID)
        {
            // Convert.ToInt32 turns a missing EmpID into 0, which the repository answers with an
            // empty Employee; non-numeric text throws FormatException.
            Employee empdetails = emp.GetEmployeesbyId(Convert.ToInt32(EmpID));
            return View(empdetails);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(string EmpID)
        {
            string msg = emp.DeleteEmployeesbyId(Convert.ToInt32(EmpID));
            if(msg.ToLower().Equals("success"))
            {
                return RedirectToAction("Index");
            }
            ViewBag.msg = msg;
            return View();
        }

        [HttpGet]
        public ActionResult Edit(string EmpID)
        {
            Employee empdetails = emp.GetEmployeesbyId(Convert.ToInt32(EmpID));
            return View(empdetails);
        }


        [HttpPost]
        public ActionResult Edit(Employee empdetails)
        {
            string msg = emp.updateEmployeesbyId(empdetails);
            if (msg.ToLower().Equals("success"))
            {
                return RedirectToAction("Index");
            }
            ViewBag.msg = msg;
            return View();
        }

        [HttpGet]
        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Create(Employee empdetails)
        {
            string msg = emp.InsertEmployee(empdetails);
            if (msg.ToLower().Equals("success"))
            {
                return RedirectToAction("Index");
            }
            ViewBag.msg = msg;
            return View();
        }
    }
}
