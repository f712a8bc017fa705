/*
 * Stores and loads the inputGrp1 settings, one row per inputNumber. saveInGroup1 first counts rows
 * for the input through rowControl, then updates the existing row or inserts a new one, and
 * getInputGrp1 reads every row back into DTOs by column position. Each step opens its own
 * connection, so the count and the write run as separate operations. No method here catches
 * errors, so they reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using miritec.dto;

namespace miritec.adapter
{
    class inputGrp1Adap : baseAdap
    {
        /// <summary>
        /// Runs a count query and folds the result into a flag: 1 when at least one row matched, 0
        /// otherwise. Example: a count of 3 gives 1 and a count of 0 gives 0. Exceptions, including
        /// a count above 32767 in the Int16 conversion, propagate.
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

        public int saveInGroup1(inputGrp1Dto inGrp1Dto) {

            // The input number is formatted straight into the SQL text; only the write statements
            // below bind their values as parameters.
            string sql = string.Format("select count(*) from inputGrp1 where inputNumber = {0}", inGrp1Dto.inputNumber);
            int control = rowControl(sql);
            // Upsert keyed on inputNumber: an existing row is overwritten field by field,
            // otherwise a new one is added.
            if (control == 1)
            {
                using (SQLiteConnection conn = new SQLiteConnection(cStr))
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    // The where clause matches every row with this inputNumber, so if several
                    // exist all of them receive the same values.
                    cmd.CommandText = "update inputGrp1 set inputNumber = @inputNumber, triggerType = @triggerType, sendMessage = @sendMessage, mesaj = @mesaj, voiceCall = @voiceCall, phoneNumber = @phoneNumber, cevapBekle = @cevapBekle, cevapTekrarSuresi = @cevapTekrarSuresi, cevapMsg = @cevapMsg where inputNumber = @inputNumber";
                    cmd.Connection = conn;
                    cmd.Parameters.Add(new SQLiteParameter("@inputNumber", inGrp1Dto.inputNumber));
                    cmd.Parameters.Add(new SQLiteParameter("@triggerType", inGrp1Dto.triggerType));
                    cmd.Parameters.Add(new SQLiteParameter("@sendMessage", inGrp1Dto.sendMessage));
                    cmd.Parameters.Add(new SQLiteParameter("@mesaj", inGrp1Dto.mesaj));
                    cmd.Parameters.Add(new SQLiteParameter("@voiceCall", inGrp1Dto.voiceCall));
                    cmd.Parameters.Add(new SQLiteParameter("@phoneNumber", inGrp1Dto.phoneNumber));
                    cmd.Parameters.Add(new SQLiteParameter("@cevapBekle", inGrp1Dto.cevapBekle));
                    cmd.Parameters.Add(new SQLiteParameter("@cevapTekrarSuresi", inGrp1Dto.cevapTekrarSuresi));
                    cmd.Parameters.Add(new SQLiteParameter("@cevapMsg", inGrp1Dto.cevapMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@inputNumber", inGrp1Dto.inputNumber));
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    // Returns rows affected, so a single matching row gives 1.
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
                    // id is left out so SQLite assigns it through AUTOINCREMENT.
                    cmd.CommandText = "INSERT INTO inputGrp1 (inputNumber,triggerType,sendMessage,mesaj,voiceCall,phoneNumber,cevapBekle,cevapTekrarSuresi,cevapMsg) VALUES (@inputNumber,@triggerType,@sendMessage,@mesaj,@voiceCall,@phoneNumber,@cevapBekle,@cevapTekrarSuresi,@cevapMsg)";
                    cmd.Connection = conn;
                    cmd.Parameters.Add(new SQLiteParameter("@inputNumber", inGrp1Dto.inputNumber));
                    cmd.Parameters.Add(new SQLiteParameter("@triggerType", inGrp1Dto.triggerType));
                    cmd.Parameters.Add(new SQLiteParameter("@sendMessage", inGrp1Dto.sendMessage));
                    cmd.Parameters.Add(new SQLiteParameter("@mesaj", inGrp1Dto.mesaj));
                    cmd.Parameters.Add(new SQLiteParameter("@voiceCall", inGrp1Dto.voiceCall));
                    cmd.Parameters.Add(new SQLiteParameter("@phoneNumber", inGrp1Dto.phoneNumber));
                    cmd.Parameters.Add(new SQLiteParameter("@cevapBekle", inGrp1Dto.cevapBekle));
                    cmd.Parameters.Add(new SQLiteParameter("@cevapTekrarSuresi", inGrp1Dto.cevapTekrarSuresi));
                    cmd.Parameters.Add(new SQLiteParameter("@cevapMsg", inGrp1Dto.cevapMsg));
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

        public List<inputGrp1Dto> getInputGrp1() {
            List<inputGrp1Dto> dtoList = new List<inputGrp1Dto>();

            // getReader hands over an open connection; disposing the reader at the end of this
            // block is what closes it.
            using (SQLiteDataReader reader = getReader("select * from inputGrp1"))
            {
                while (reader.Read())
                {
                    inputGrp1Dto dto = new inputGrp1Dto();
                    // Indexes follow the column order of the inputGrp1 CREATE TABLE, so adding or
                    // reordering columns there shifts every read below. A NULL in any integer
                    // column makes Convert.ToInt16 throw, while NULL text columns become empty
                    // strings.
                    dto.id = Convert.ToInt16(reader[0]);
                    dto.inputNumber = Convert.ToInt16(reader[1]);
                    dto.triggerType = Convert.ToInt16(reader[2]);
                    dto.sendMessage = Convert.ToInt16(reader[3]);
                    dto.mesaj = reader[4].ToString();
                    dto.voiceCall = Convert.ToInt16(reader[5]);
                    dto.phoneNumber = reader[6].ToString();
                    dto.cevapBekle = Convert.ToInt16(reader[7]);
                    dto.cevapTekrarSuresi = Convert.ToInt16(reader[8]);
                    dto.cevapMsg = reader[9].ToString();

                    dtoList.Add(dto);
                }
            }
            return dtoList;
        }
    }
}
