<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="AjaxChat.WebApp._Default" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>AjaxChat</title>
</head>
<body>
    <ul id="msgList"></ul>
    <input id="msgName" placeholder="name" />
    <input id="msgText" placeholder="text" />
    <button id="send">Send</button>
    <script>
        var lastID = 0;
        function post(data)
        {
            return fetch("AjaxPages/AjaxChatRequest.ashx", { method: "POST", body: new URLSearchParams(data) }).then(function (r) { return r.json(); });
        }
        function getLastToEnd()
        {
            return post({ _type: "GetLastToEnd", LastID: lastID }).then(function (list)
            {
                list.forEach(function (m)
                {
                    if (m.msgID > lastID)
                    {
                        lastID = m.msgID;
                        var li = document.createElement("li");
                        li.textContent = m.msgName + " (" + m.msgTime.replace("T", " ") + "): " + m.msgText;
                        msgList.appendChild(li);
                    }
                });
            });
        }
        send.onclick = function ()
        {
            post({ _type: "SendChatMsg", msgName: msgName.value, msgText: msgText.value }).then(getLastToEnd);
            msgText.value = "";
        };
        getLastToEnd();
        setInterval(getLastToEnd, 3000);
    </script>
</body>
</html>
