/*
 * Reads and writes rows of the setting table, one per settingType. saveSetting checks with
 * rowControl whether a row of that type exists and then updates its value or inserts a new row;
 * getSingleMsgNum reads the value stored under settingType 1. Unlike the other adapters, every
 * method here catches errors and returns 0 or an empty string.
 */
using System;
using System.Data;
using System.Data.SQLite;
using miritec.dto;

namespace miritec.adapter
{
    class settingAdap : baseAdap
    {
        /// <summary>
        /// Any failure of the count query also gives 0, so saveSetting then attempts an insert
        /// rather than an update.
        /// </summary>
        public int rowControl(string sql)
        {
            try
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
                    return 0;
                }
            }
            catch (Exception ex)
            {
                return 0;
            }


        }

        public string getSingleMsgNum()
        {
            try
            {
                // Only the row with settingType 1 is read; if several such rows exist,
                // ExecuteScalar returns the first row's value.
                string sql = string.Format("select value from setting where settingType = {0}", 1);
                using (SQLiteConnection conn = new SQLiteConnection(cStr))
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Connection = conn;
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    // With no matching row the scalar is null and ToString throws, so a missing
                    // setting returns the empty string from the catch.
                    return cmd.ExecuteScalar().ToString();
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        public int saveSetting(settingDto dto)
        {
            try
            {
                string sql = string.Format("select count(*) from setting where settingType = {0}", dto.settingType);
                int control = rowControl(sql);
                if (control == 1)
                {
                    using (SQLiteConnection conn = new SQLiteConnection(cStr))
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        // Only value changes on update; typeText keeps what it held when the row
                        // was first inserted.
                        cmd.CommandText = "update setting set value = @value where settingType = @settingType";
                        cmd.Connection = conn;
                        cmd.Parameters.Add(new SQLiteParameter("@value", dto.value));
                        cmd.Parameters.Add(new SQLiteParameter("@settingType", dto.settingType));
                        if (conn.State == ConnectionState.Closed)
                        {
                            conn.Open();
                        }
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
                        // typeText is written only here, on the first save of a given settingType.
                        cmd.CommandText = "INSERT INTO setting (value,typeText,settingType) VALUES (@value,@typeText,@settingType)";
                        cmd.Connection = conn;
                        cmd.Parameters.Add(new SQLiteParameter("@value", dto.value));
                        cmd.Parameters.Add(new SQLiteParameter("@typeText", dto.typeText));
                        cmd.Parameters.Add(new SQLiteParameter("@settingType", dto.settingType));
                        if (conn.State == ConnectionState.Closed)
                        {
                            conn.Open();
                        }
                        int result = cmd.ExecuteNonQuery();

                        conn.Close();
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error during the count or the write returns 0, the same result as zero rows
                // affected.
                return 0;
            }

            return 1;
        }
    }
}
