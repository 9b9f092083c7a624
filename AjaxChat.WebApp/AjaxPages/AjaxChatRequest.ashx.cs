/*
 * Serves a polling chat over form posts, where a _type field chooses between returning messages
 * newer than the client's last seen id and storing a new message. Both paths share the
 * application-wide maxCount value, which Global seeds at start-up. Sends raise it, and polls
 * compare against it to skip the database when nothing newer exists. Replies are JSON written as
 * plain text.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using AjaxChat.Model;
using AjaxChat.BLL;
using Newtonsoft.Json;

namespace AjaxChat.WebApp.AjaxPages
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class AjaxChatRequest : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // A request without _type, or with a value matching neither case, gets an empty
            // text/plain response.
            if (context.Request.Form["_type"] != null)
            {
                var type = context.Request.Form["_type"];
                switch (type)
                {
                    //获取最后聊天的内容
                    case "GetLastToEnd":
                        GetLastToEnd(context);

                        break;
                    case "SendChatMsg":
                        SendChatMsg(context);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 根据LastID获取此id到applicaTion["maxCount"]的最新消息
        /// </summary>
        private void GetLastToEnd(HttpContext context)
        {
            int lastid;
            bool isLastId = int.TryParse(context.Request.Form["LastID"].ToString(), out lastid);
            int maxCount = (int)context.Application["maxCount"];
            // Example: LastID 5 with maxCount 8 queries rows with msgID above 5, while LastID 8 or
            // a non-numeric LastID returns an empty JSON array without touching the database.
            if (isLastId && lastid < maxCount)
            {
                B_chatMsg b_chat = new B_chatMsg();
                string strWhere = "msgID > " + lastid.ToString();
                List<chatMsg> chatList = b_chat.GetModelList(strWhere);

                context.Response.Write(JsonConvert.SerializeObject(chatList));
            }
            else
            {
                context.Response.Write("[]");
            }
        }

        private void SendChatMsg(HttpContext context)
        {
            // The sender's name and text come from the form, while the IP and time are taken on
            // the server.
            chatMsg model = new chatMsg();
            model.msgIP = context.Request.UserHostAddress;
            model.msgName = context.Request.Form["msgName"].ToString();
            model.msgText = context.Request.Form["msgText"].ToString();
            model.msgTime = DateTime.Now;

            B_chatMsg b_chat = new B_chatMsg();
            // Add's return value is the msgID echoed to the sender, and the new cached maximum
            // unless a send that finished first stored a higher one.
            int index = b_chat.Add(model);

            // The cached maximum only grows, so pollers never lose sight of the newest message.
            context.Application.Lock();
            context.Application["maxCount"] = Math.Max(index, (int)context.Application["maxCount"]);
            context.Application.UnLock();

            // Setting msgID here means the reply tells the sender which id was stored.
            model.msgID = index;
            context.Response.Write(JsonConvert.SerializeObject(model));

        }

        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
