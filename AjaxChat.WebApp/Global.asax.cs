/*
 * Seeds the application-wide maxCount with the highest stored msgID when the application starts,
 * so chat polls can compare against it before querying.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Maticsoft.DBUtility;
namespace AjaxChat.WebApp
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
            object maxValue = DbHelperSQL.Query("select max(msgID) from chatMsg").Tables[0].Rows[0][0];
            // An empty chatMsg table yields DBNull, which is stored as 0 so later int casts
            // succeed.
            int maxCount = maxValue == DBNull.Value ? 0 : (int)maxValue;

            Application.Lock();
            //将msgID最大值记录到application缓存里
            Application["maxCount"] = maxCount;
            Application.UnLock();
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }
    }
}
