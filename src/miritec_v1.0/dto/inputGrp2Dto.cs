/*
 * Defines inputGrp2Dto, a mutable record of six properties, each a plain get/set pair over a
 * private field: three ints and three strings, with no checks on assignment.
 */
namespace miritec.dto
{
    class inputGrp2Dto
    {
        private int _id;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _inputNumber;
        public int inputNumber
        {
            get { return _inputNumber; }
            set { _inputNumber = value; }
        }

        private int _triggerType;
        public int triggerType
        {
            get { return _triggerType; }
            set { _triggerType = value; }
        }

        private string _ip;
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>
        /// port is a string, so it is stored exactly as assigned with no numeric parsing or range
        /// check.
        /// </summary>
        private string _port;
        public string port
        {
            get { return _port; }
            set { _port = value; }
        }

        private string _mesaj;
        public string mesaj
        {
            get { return _mesaj; }
            set { _mesaj = value; }
        }
    }
}
