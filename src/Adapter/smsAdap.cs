/*
 * Keeps the sms rows, one per rType, each holding a relay name, the open and close messages to
 * send, a receive flag, and the open and close messages to receive. saveSms asks rowControl
 * whether a row with the DTO's rType exists and then updates or inserts it; getSmsTbl loads every
 * row into DTOs by column name. None of these methods catch exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using miritec.dto;

namespace miritec.adapter
{
    class smsAdap : baseAdap
    {
        /// <summary>
        /// Returns 1 when the count query yields more than zero and 0 otherwise; a count beyond the
        /// Int16 range throws.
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

        public int saveSms(smsDto smsDto)
        {

            // rType is the key for the upsert; it is formatted into the SQL text here, whereas the
            // update and insert pass it as a parameter.
            string sql = string.Format("select count(*) from sms where rType = {0}", smsDto.rType);
            int control = rowControl(sql);
            if (control == 1)
            {
                using (SQLiteConnection conn = new SQLiteConnection(cStr))
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    // Every column except id and rType is overwritten, and all rows sharing this
                    // rType receive the same values.
                    cmd.CommandText = "update sms set sendOpenRelayMsg = @sendOpenRelayMsg, sendCloseRelayMsg = @sendCloseRelayMsg ,relayName = @relayName, isReceiveMsg = @isReceiveMsg,receiveOpenRelayMsg = @receiveOpenRelayMsg, receiveCloseRelayMsg = @receiveCloseRelayMsg where rType =@rType";
                    cmd.Connection = conn;
                    cmd.Parameters.Add(new SQLiteParameter("@sendOpenRelayMsg", smsDto.sendOpenRelayMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@sendCloseRelayMsg", smsDto.sendCloseRelayMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@relayName", smsDto.relayName));
                    cmd.Parameters.Add(new SQLiteParameter("@isReceiveMsg", smsDto.isReceiveMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@receiveOpenRelayMsg", smsDto.receiveOpenRelayMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@receiveCloseRelayMsg", smsDto.receiveCloseRelayMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@rType", smsDto.rType));
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    // Returns the number of rows updated.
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
                    // id is left to AUTOINCREMENT; storing rType is what lets later saves find
                    // this row and update it.
                    cmd.CommandText = "INSERT INTO sms (sendOpenRelayMsg,sendCloseRelayMsg,relayName,isReceiveMsg,receiveOpenRelayMsg,receiveCloseRelayMsg,rType) VALUES (@sendOpenRelayMsg,@sendCloseRelayMsg,@relayName,@isReceiveMsg,@receiveOpenRelayMsg,@receiveCloseRelayMsg,@rType)";
                    cmd.Connection = conn;
                    cmd.Parameters.Add(new SQLiteParameter("@sendOpenRelayMsg", smsDto.sendOpenRelayMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@sendCloseRelayMsg", smsDto.sendCloseRelayMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@relayName", smsDto.relayName));
                    cmd.Parameters.Add(new SQLiteParameter("@isReceiveMsg", smsDto.isReceiveMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@receiveOpenRelayMsg", smsDto.receiveOpenRelayMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@receiveCloseRelayMsg", smsDto.receiveCloseRelayMsg));
                    cmd.Parameters.Add(new SQLiteParameter("@rType", smsDto.rType));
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

        public List<smsDto> getSmsTbl()
        {
            List<smsDto> list = new List<smsDto>();
            // The reader owns an open connection until this using block disposes it.
            using (SQLiteDataReader reader = getReader("select * from sms"))
            {
                while (reader.Read())
                {
                    smsDto dto = new smsDto();
                    // Columns are read by name, so reordering the table's columns does not affect
                    // this mapping. NULL in id, isReceiveMsg or rType makes Convert.ToInt16 throw;
                    // NULL text columns become empty strings.
                    dto.id = Convert.ToInt16(reader["id"]);
                    dto.sendOpenRelayMsg = reader["sendOpenRelayMsg"].ToString();
                    dto.sendCloseRelayMsg = reader["sendCloseRelayMsg"].ToString();
                    dto.relayName = reader["relayName"].ToString();
                    dto.isReceiveMsg = Convert.ToInt16(reader["isReceiveMsg"]);
                    dto.receiveOpenRelayMsg = reader["receiveOpenRelayMsg"].ToString();
                    dto.receiveCloseRelayMsg = reader["receiveCloseRelayMsg"].ToString();
                    dto.rType = Convert.ToInt16(reader["rType"]);
                    list.Add(dto);
                }
            }
            return list;
        }
    }
}
