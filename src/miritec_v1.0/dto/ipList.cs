/*
 * Defines ipList, four plain string properties, each labelled through a DisplayName attribute.
 */
using System.ComponentModel;

namespace miritec.dto
{
    class ipList
    {
        private string _ip;

        /// <summary>
        /// The blank line below does not matter; the attribute still applies to the ip property,
        /// and a DataGridView with generated columns shows it as the header text.
        /// </summary>
        [DisplayName("IP")]

        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        private string _devType;
        [DisplayName("Device Type")]
        public string devType
        {
            get { return _devType; }
            set { _devType = value; }
        }

        private string _versionNum;
        [DisplayName("Version")]
        public string versionNum
        {
            get { return _versionNum; }
            set { _versionNum = value; }
        }

        private string _devLink;
        [DisplayName("Link")]
        public string devLink
        {
            get { return _devLink; }
            set { _devLink = value; }
        }
    }
}
