/*
 * Defines smsDto, a mutable record of eight properties, each a plain get/set pair over its own
 * private field: id, isReceiveMsg and rType are int, and the other five are strings.
 */
namespace miritec.dto
{
    class smsDto
    {
        private int _id;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _sendOpenRelayMsg;
        public string sendOpenRelayMsg
        {
            get { return _sendOpenRelayMsg; }
            set { _sendOpenRelayMsg = value; }
        }

        private string _sendCloseRelayMsg;
        public string sendCloseRelayMsg
        {
            get { return _sendCloseRelayMsg; }
            set { _sendCloseRelayMsg = value; }
        }

        private string _relayName;
        public string relayName
        {
            get { return _relayName; }
            set { _relayName = value; }
        }

        /// <summary>
        /// isReceiveMsg is an int rather than a bool, so any int value is stored unchanged.
        /// </summary>
        private int _isReceiveMsg;
        public int isReceiveMsg
        {
            get { return _isReceiveMsg; }
            set { _isReceiveMsg = value; }
        }

        /// <summary>
        /// The receive messages are set independently of isReceiveMsg; nothing here clears or
        /// checks them when isReceiveMsg is 0.
        /// </summary>
        private string _receiveOpenRelayMsg;
        public string receiveOpenRelayMsg
        {
            get { return _receiveOpenRelayMsg; }
            set { _receiveOpenRelayMsg = value; }
        }

        private string _receiveCloseRelayMsg;
        public string receiveCloseRelayMsg
        {
            get { return _receiveCloseRelayMsg; }
            set { _receiveCloseRelayMsg = value; }
        }

        private int _rType;
        public int rType
        {
            get { return _rType; }
            set { _rType = value; }
        }
    }
}
