/*
 * Defines scheduledTaskDto, a mutable record of ten properties, each a plain get/set pair over its
 * own private field. Only id and existsMusic are int; the other eight, the time and duration
 * values included, are strings.
 */
namespace miritec.dto
{
    class scheduledTaskDto
    {
        private int _id;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _day;
        public string day
        {
            get { return _day; }
            set { _day = value; }
        }

        private string _title;
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// taskTime and musicTime are strings, so no time format is enforced here; any text,
        /// including null, is kept as assigned.
        /// </summary>
        private string _taskTime;
        public string taskTime
        {
            get { return _taskTime; }
            set { _taskTime = value; }
        }

        private string _music;
        public string music
        {
            get { return _music; }
            set { _music = value; }
        }

        private string _musicTime;
        public string musicTime
        {
            get { return _musicTime; }
            set { _musicTime = value; }
        }

        /// <summary>
        /// longMusicMunite and longMusicSecond are separate strings with no range check, so the
        /// class accepts values such as a second count above 59.
        /// </summary>
        private string _longMusicMunite;
        public string longMusicMunite
        {
            get { return _longMusicMunite; }
            set { _longMusicMunite = value; }
        }

        private string _longMusicSecond;
        public string longMusicSecond
        {
            get { return _longMusicSecond; }
            set { _longMusicSecond = value; }
        }

        private int _existsMusic;
        public int existsMusic
        {
            get { return _existsMusic; }
            set { _existsMusic = value; }
        }

        private string _longMusic;
        public string longMusic
        {
            get { return _longMusic; }
            set { _longMusic = value; }
        }
    }

}
