/*
 * Sets up storage: main creates the folder and an empty database file, then creates the sms,
 * inputGrp1, inputGrp2 and setting tables in that order through createTable. The file must exist
 * before the tables are made, and the column order in these definitions is what the adapters rely
 * on when they read columns by position. Each table step reports failure as 0 instead of throwing.
 */
using System;
using System.Data.SQLite;
using System.IO;


namespace miritec.adapter
{
    class createDatabase : baseAdap
    {
        public void main() {
            createDataBase();
            createSmsTbl();
            createInputGrp1Tbl();
            createinputGrp2Tbl();
            createSettingTbl();
        }
        public int createDataBase()
        {
            // The folder is created only when missing, so File.Create below has a directory to
            // write into.
            string folderpath = "C:\\Users\\Public\\Documents\\miritec";
            bool isExists = System.IO.Directory.Exists(folderpath);
            if (!isExists)
                System.IO.Directory.CreateDirectory(folderpath);

            // File.Create replaces an existing file with an empty one, so running main again
            // leaves a fresh file before the tables are recreated.
            FileStream stream = File.Create(folderpath+"\\miritec.db");
            stream.Close();
            return 1;
        }

        /// <summary>
        /// Runs one DDL statement on a fresh connection; any error, such as the table already
        /// existing, is caught and reported as 0.
        /// </summary>
        public int createTable(string sql) {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(cStr))
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Connection = conn;
                    conn.Open();
                    int result = cmd.ExecuteNonQuery();
                    conn.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        public int createTestTbl() {
            return createTable("CREATE TABLE xyz (id integer NOT NULL PRIMARY KEY AUTOINCREMENT, nameee  text);");
        }

        public int createSmsTbl()
        {
            return createTable("CREATE TABLE sms (id INTEGER PRIMARY KEY AUTOINCREMENT,relayName TEXT, sendOpenRelayMsg VARCHAR( 100 ), sendCloseRelayMsg VARCHAR( 100 ), isReceiveMsg INT( 11 ), receiveOpenRelayMsg  VARCHAR( 100 ), receiveCloseRelayMsg VARCHAR( 100 ),rType INT( 11 ) );");
        }
        public int createInputGrp1Tbl()
        {
            // inputGrp1Adap.getInputGrp1 reads these columns by position 0 through 9 in exactly
            // this order, so inserting or reordering columns here changes what it reads.
            return createTable("CREATE TABLE inputGrp1(id INTEGER PRIMARY KEY AUTOINCREMENT, inputNumber INT( 11 ), triggerType INT( 11 ), sendMessage INT( 11 ), mesaj VARCHAR( 100 ), voiceCall INT( 11 ), phoneNumber VARCHAR( 30 ), cevapBekle INT, cevapTekrarSuresi INTEGER, cevapMsg VARCHAR( 50 ));");
        }
        public int createinputGrp2Tbl()
        {
            // inputGrp2Adap.getInputGrp2 reads these columns by position 0 through 5 in this
            // order.
            return createTable("CREATE TABLE inputGrp2 (id INTEGER PRIMARY KEY AUTOINCREMENT, inputNumber INT( 11 ), triggerType INT( 11 ), ip VARCHAR( 20 ), port VARCHAR( 10 ), message VARCHAR( 100 ));");
        }

        public int createSettingTbl()
        {
            return createTable("CREATE TABLE setting (id INTEGER PRIMARY KEY AUTOINCREMENT, value VARCHAR( 50 ), typeText VARCHAR, settingType INT);");
        }

    }
}
