/*
 * Applies the same save-or-update and load pattern as for inputGrp1, here to inputGrp2 rows
 * holding an input number, trigger type, ip, port and message. saveInGroup2 counts rows for the
 * input number via rowControl and then updates or inserts, and getInputGrp2 maps each row back to
 * a DTO by position. No method in this class catches exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using miritec.dto;

namespace miritec.adapter
{
    class inputGrp2Adap : baseAdap
    {
        /// <summary>
        /// Returns 1 when the count query finds any row and 0 when it finds none; a count above
        /// 32767 or a failing query throws to the caller.
        /// </summary>
        public int rowControl(string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection(cStr))
            using (SQLiteCommand cmd = new SQLiteCommand())
            {
                cmd.CommandText = sql;
                cmd.Connection = conn;
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                int count = Convert.ToInt16(cmd.ExecuteScalar());

                if (count > 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int saveInGroup2(inputGrp2Dto inGrp2Dto)
        {

            // inputNumber is placed into the SQL text directly by string.Format, whereas the write
            // statements bind their values as parameters.
            string sql = string.Format("select count(*) from inputGrp2 where inputNumber = {0}", inGrp2Dto.inputNumber);
            int control = rowControl(sql);
            if (control == 1)
            {
                using (SQLiteConnection conn = new SQLiteConnection(cStr))
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    // The DTO field mesaj is written to the message column; ip and port are stored
                    // as text.
                    cmd.CommandText = "update inputGrp2 set inputNumber = @inputNumber, triggerType = @triggerType, ip = @ip, port = @port, message = @message where inputNumber = @inputNumber";
                    cmd.Connection = conn;
                    cmd.Parameters.Add(new SQLiteParameter("@inputNumber", inGrp2Dto.inputNumber));
                    cmd.Parameters.Add(new SQLiteParameter("@triggerType", inGrp2Dto.triggerType));
                    cmd.Parameters.Add(new SQLiteParameter("@ip", inGrp2Dto.ip));
                    cmd.Parameters.Add(new SQLiteParameter("@port", inGrp2Dto.port));
                    cmd.Parameters.Add(new SQLiteParameter("@message", inGrp2Dto.mesaj));
                    cmd.Parameters.Add(new SQLiteParameter("@inputNumber", inGrp2Dto.inputNumber));
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    // Result is the number of rows changed; every row sharing this inputNumber is
                    // updated.
                    int result = cmd.ExecuteNonQuery();

                    conn.Close();
                    return result;
                }
            }
            else if (control == 0)
            {
                using (SQLiteConnection conn = new SQLiteConnection(cStr))
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    // id is omitted so SQLite fills it through AUTOINCREMENT.
                    cmd.CommandText = "INSERT INTO inputGrp2 (inputNumber,triggerType,ip,port,message) VALUES (@inputNumber,@triggerType,@ip,@port,@message)";
                    cmd.Connection = conn;
                    cmd.Parameters.Add(new SQLiteParameter("@inputNumber", inGrp2Dto.inputNumber));
                    cmd.Parameters.Add(new SQLiteParameter("@triggerType", inGrp2Dto.triggerType));
                    cmd.Parameters.Add(new SQLiteParameter("@ip", inGrp2Dto.ip));
                    cmd.Parameters.Add(new SQLiteParameter("@port", inGrp2Dto.port));
                    cmd.Parameters.Add(new SQLiteParameter("@message", inGrp2Dto.mesaj));
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    int result = cmd.ExecuteNonQuery();

                    conn.Close();
                    return result;
                }
            }
            else
                return 1;

        }
        public List<inputGrp2Dto> getInputGrp2()
        {
            List<inputGrp2Dto> dtoList = new List<dto.inputGrp2Dto>();

            using (SQLiteDataReader reader = getReader("select * from inputGrp2"))
            {
                while (reader.Read())
                {
                    inputGrp2Dto dto = new inputGrp2Dto();
                    // Positions 0 to 5 match id, inputNumber, triggerType, ip, port and message in
                    // the table definition; the message column goes back into mesaj. NULL in an
                    // integer column makes Convert.ToInt16 throw.
                    dto.id = Convert.ToInt16(reader[0]);
                    dto.inputNumber = Convert.ToInt16(reader[1]);
                    dto.triggerType = Convert.ToInt16(reader[2]);
                    dto.ip = reader[3].ToString();
                    dto.port = reader[4].ToString();
                    dto.mesaj = reader[5].ToString();
                    dtoList.Add(dto);
                }
            }
            return dtoList;
        }
    }
}
