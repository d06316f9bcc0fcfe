/*
 * Opens the app's SQLite file in the app's private files folder and makes sure its tables exist.
 * Each read opens its own connection and disposes it. A missing row or any failure becomes an
 * empty object, so callers never get null.
 */
using System;
using System.IO;
using BO;
using BusinessObject;
using SQLite;

namespace ERP
{
    /// <summary>
    /// The phone's local database: the logged-in user's row and the theme, which login leaves, and the
    /// master lists that sync fills. The tables are created when missing.
    /// </summary>
    public class DataBase
    {
        private const string _db_name = "ERP.db3";

        /// <summary>
        /// Every call opens a new connection, which the caller owns and must dispose. The table
        /// set-up runs again on each call and leaves existing tables and their rows in place.
        /// </summary>
        public SQLiteConnection Get_Connection()
        {
            SQLiteConnection con = new SQLiteConnection(Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, _db_name));
            con.CreateTable<LT_User_Access_BO>();
            con.CreateTable<Theme_BO>();
            foreach (string table in new[] { "LT_Status", "LT_Sales_Location", "LT_Customer_Type", "LT_Officer" })
            {
                // These tables hold only _Code and _Name, the columns that TempDatabase_Update
                // selects into Master_BO.
                con.Execute("CREATE TABLE IF NOT EXISTS " + table + " (_Code TEXT, _Name TEXT)");
            }
            return con;
        }

        public LT_User_Access_BO LT_User_Own_Info_Select()
        {
            try
            {
                using (SQLiteConnection con = Get_Connection())
                {
                    return con.Table<LT_User_Access_BO>().FirstOrDefault() ?? new LT_User_Access_BO();
                }
            }
            catch (Exception ex)
            {
                return new LT_User_Access_BO();
            }
        }

        public Theme_BO Theme_BO_Select()
        {
            try
            {
                using (SQLiteConnection con = Get_Connection())
                {
                    return con.Table<Theme_BO>().FirstOrDefault() ?? new Theme_BO();
                }
            }
            catch (Exception ex)
            {
                return new Theme_BO();
            }
        }
    }
}
