/*
 * Returns the current request's session ID, throwing an exception when there is no request or
 * session.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace Galbenia
{
    public static class SessionUtils
    {
        public static String SessionID
        {
            get
            {
                // Null both outside a request and when session state is unavailable, so one check
                // covers both cases.
                HttpSessionState session = HttpContext.Current?.Session;
                if (session == null)
                {
                    throw new ArgumentNullException("HttpContext.Current.Session", "获取会话无效");
                }
                return session.SessionID;
            }
        }
    }
}
