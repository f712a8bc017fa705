/*
 * Defines uploadFileDto, a record holding an int id, string fileName and fileTime, and a DateTime
 * currentTimeStamp, each as a plain get/set pair.
 */
using System;

namespace miritec.dto
{
    class uploadFileDto
    {
        private int _id;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _fileName;
        public string fileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        private string _fileTime;
        public string fileTime
        {
            get { return _fileTime; }
            set { _fileTime = value; }
        }

        /// <summary>
        /// Left unset, currentTimeStamp holds default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private DateTime _currentTimeStamp;
        public DateTime currentTimeStamp
        {
            get { return _currentTimeStamp; }
            set { _currentTimeStamp = value; }
        }
    }
}
