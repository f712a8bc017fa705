/*
 * Carries a backup's numeric id and name; each property reads or writes its private field without
 * checks.
 */
namespace miritec.dto
{
    class backupDto
    {
        private int _id;
        /// <summary>
        /// Stays null until backupName is assigned.
        /// </summary>
        private string _backupName;

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string backupName
        {
            get { return _backupName; }
            set { _backupName = value; }
        }
    }
}
