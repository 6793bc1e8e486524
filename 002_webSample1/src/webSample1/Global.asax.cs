/*
 * Holds the application class. Its only logic is the static Credentials property, which stores
 * connection credentials in session state under the key "Credentials". The property is static, but
 * the value lives in the current request's session, so each visitor sees their own credentials.
 */
using System;
using System.Web;
using System.Web.SessionState;

using EasyBuildSQL;

namespace webSample1
{
	public class Global : System.Web.HttpApplication
	{

        //ConnectionCredentials value of the current session to be used through the pages
        public static ConnectionCredentials Credentials
        {
            // Returns null when there is no current request or no session. It also returns null
            // when the stored object is missing or is not ConnectionCredentials, since the as cast
            // yields null.
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null || context.Session == null)
                {
                    return null;
                }
                return context.Session["Credentials"] as ConnectionCredentials;
            }
            // Outside a request, or without a session, the assignment is silently dropped.
            set
            {
                HttpContext context = HttpContext.Current;
                if (context != null && context.Session != null)
                {
                    context.Session["Credentials"] = value;
                }
            }
        }

		public Global()
		{
		}	
		
		protected virtual void Application_Start(Object sender, EventArgs e)
		{

		}

		protected virtual void Session_Start(Object sender, EventArgs e)
		{

		}

		protected virtual void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected virtual void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected virtual void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected virtual void Application_Error(Object sender, EventArgs e)
		{

		}

		protected virtual void Session_End(Object sender, EventArgs e)
		{

		}

		protected virtual void Application_End(Object sender, EventArgs e)
		{

		}

	}
}
