/*
 * On application start, gives DbManager the server utility first, then opens it.
 */
using System;
using System.Web;

namespace WebApplication
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            DbManager.Server = Server;
            DbManager.Open();
        }
    }
}
