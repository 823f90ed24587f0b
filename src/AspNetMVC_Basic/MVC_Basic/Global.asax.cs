/*
 * On application start, registers global MVC filters and then URL routes into the framework's
 * shared static collections.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace MVC_Basic
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
