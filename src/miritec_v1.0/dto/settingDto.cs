/*
 * Defines settingDto, three plain properties: a string value, an int settingType and a string
 * typeText.
 */
namespace miritec.dto
{
    class settingDto
    {
        private string _value;
        public string value
        {
            get { return _value; }
            // Here value is the setter's implicit parameter, not the property of the same name.
            set { _value = value; }
        }

        private int _settingType;
        public int settingType
        {
            get { return _settingType; }
            set { _settingType = value; }
        }

        private string _typeText;
        public string typeText
        {
            get { return _typeText; }
            set { _typeText = value; }
        }
    }
}
