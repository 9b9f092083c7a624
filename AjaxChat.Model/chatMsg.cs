/*
 * Holds one chat message as plain get/set properties over private fields (id, sender name, IP
 * string, optional time and text), with no validation or logic. It is marked serializable for .NET
 * serialization and is shaped for Json.NET, which writes the time field as an ISO 8601 string.
 */
namespace AjaxChat.Model
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [Serializable]
    public class chatMsg
    {
        private int _msgid;
        private string _msgname;
        private string _msgip;
        /// <summary>
        /// Nullable, so a message with no time set keeps null.
        /// </summary>
        private DateTime? _msgtime;
        private string _msgtext;

        public chatMsg()
        {

        }

        public int msgID
        {
            get
            {
                return _msgid;
            }
            set
            {
                _msgid = value;
            }
        }

        public string msgName
        {
            get
            {
                return _msgname;
            }
            set
            {
                _msgname = value;
            }
        }

        public string msgIP
        {
            get
            {
                return _msgip;
            }
            set
            {
                _msgip = value;
            }
        }

        /// <summary>
        /// IsoDateTimeConverter reads and writes this value as an ISO 8601 string, and a null value
        /// becomes JSON null.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime? msgTime
        {
            get
            {
                return _msgtime;
            }
            set
            {
                _msgtime = value;
            }
        }

        public string msgText
        {
            get
            {
                return _msgtext;
            }
            set
            {
                _msgtext = value;
            }
        }
    }
}
