/*
 * Shared helpers: a lookup of a named connection string in the application configuration, a choice
 * between two resource strings by language code, and a character-by-character replacement for
 * text.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.Data.SQLite;

namespace miritec.utils
{
    class util
    {
        /// <summary>
        /// Static, so the last string found by Connect is shared by every caller and every adapter.
        /// </summary>
        public static string connStr = string.Empty;
        public static string Connect(string name) 
        {
            // If no entry has this name, nothing is assigned and the previous connStr is returned,
            // which is empty before the first match.
            foreach (ConnectionStringSettings conStr in ConfigurationManager.ConnectionStrings) 
            {
                if (name.Equals(conStr.Name))
                {
                    connStr = conStr.ConnectionString;
                    break;
                }
            }

            return connStr;
        }

        public int translate() 
        {
            return 1;
        }

        public string getResource(string tr, string en)
        {
            string str="";

            // translate returns 1, so the first argument is returned; a code of 2 would pick the
            // second, and any other code yields an empty string.
            if (translate() == 1){
                str = tr;
            }
            else if(translate() == 2){
                str = en;
            }
            return str;
        }

        public string TurkceKarakterleriKaldir(string EskiMetin)
        {
            string YeniMetin = "";

            // Each character found here is replaced by the character at the same index in
            // Degisenler, so both strings must keep the same length and order; for example "çiğ"
            // becomes "cig". Characters not in the list are copied unchanged.
            string Turkceler = "şŞçÇüÜİıöÖğĞ";

            string Degisenler = "sScCuUIioOgG";

            for (int i = 0; i < EskiMetin.Length; i++)
            {

                bool metinde = false;

                for (int k = 0; k < Turkceler.Length; k++)
                {
                    if (EskiMetin[i] == Turkceler[k])
                    {
                        YeniMetin = YeniMetin + Degisenler[k];
                        metinde = true;
                        break;
                    }
                }

                if (!metinde)
                {
                    YeniMetin = YeniMetin + EskiMetin[i];
                }

            }

            return YeniMetin;

        }
    }
}
