/*
 * Defines inputGrp1Dto, a mutable record of ten properties, each a plain get/set pair over its own
 * private field with no validation, conversion or side effects. Seven are int and three are
 * string, so unset values read as 0 or null.
 */
namespace miritec.dto
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and usable only inside its own
    /// assembly.
    /// </summary>
    class inputGrp1Dto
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

        /// <summary>
        /// sendMessage and voiceCall are plain ints rather than bools, so any value, including
        /// negatives, is stored exactly as given.
        /// </summary>
        private int _sendMessage;
        public int sendMessage
        {
            get { return _sendMessage; }
            set { _sendMessage = value; }
        }

        private string _mesaj;
        public string mesaj
        {
            get { return _mesaj; }
            set { _mesaj = value; }
        }

        private int _voiceCall;
        public int voiceCall
        {
            get { return _voiceCall; }
            set { _voiceCall = value; }
        }

        private string _phoneNumber;
        public string phoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value; }
        }

        private int _cevapBekle;
        public int cevapBekle
        {
            get { return _cevapBekle; }
            set { _cevapBekle = value; }
        }

        private int _cevapTekrarSuresi;
        public int cevapTekrarSuresi
        {
            get { return _cevapTekrarSuresi; }
            set { _cevapTekrarSuresi = value; }
        }

        private string _cevapMsg;
        public string cevapMsg
        {
            get { return _cevapMsg; }
            set { _cevapMsg = value; }
        }
    }
}
