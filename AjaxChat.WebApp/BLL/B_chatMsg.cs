/*
 * Reads and writes chat messages in the chatMsg table through DbHelperSQL.Query, which returns a
 * DataSet. GetModelList turns each returned row into a chatMsg in msgID order, and Add inserts one
 * message and reads back its generated id in the same query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AjaxChat.Model;
using Maticsoft.DBUtility;
using MySqlConnector;

namespace AjaxChat.BLL
{
    public class B_chatMsg
    {
        /// <summary>
        /// 获取符合strWhere的消息, 按msgID排序
        /// </summary>
        public List<chatMsg> GetModelList(string strWhere)
        {
            // strWhere goes in verbatim after "where", so it must be a complete, non-empty SQL
            // condition.
            DataSet ds = DbHelperSQL.Query("select msgID,msgName,msgIP,msgTime,msgText from chatMsg where " + strWhere + " order by msgID");
            List<chatMsg> list = new List<chatMsg>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                chatMsg model = new chatMsg();
                // The direct cast requires msgID to be a non-null int; the "as" reads below yield
                // null for DBNull.
                model.msgID = (int)row["msgID"];
                model.msgName = row["msgName"] as string;
                model.msgIP = row["msgIP"] as string;
                model.msgTime = row["msgTime"] as DateTime?;
                model.msgText = row["msgText"] as string;
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 添加一条消息, 返回新的msgID
        /// </summary>
        public int Add(chatMsg model)
        {
            DataSet ds = DbHelperSQL.Query("insert into chatMsg(msgName,msgIP,msgTime,msgText) values(@msgName,@msgIP,@msgTime,@msgText);select last_insert_id()",
                new MySqlParameter("@msgName", model.msgName),
                new MySqlParameter("@msgIP", model.msgIP),
                new MySqlParameter("@msgTime", model.msgTime),
                new MySqlParameter("@msgText", model.msgText));
            // The insert returns no result set, so Tables[0] holds the last_insert_id() row;
            // Convert.ToInt32 narrows its 64-bit value.
            return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
        }
    }
}
