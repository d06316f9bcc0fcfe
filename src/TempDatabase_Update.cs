/*
 * Reads the master tables that DataBase creates, returning each as a new list of Master_BO.
 */
using System;
using System.Collections.Generic;
using BO;
using SQLite;

namespace ERP
{
    /// <summary>
    /// The master lists that sync keeps in the local database, each in the order it was stored.
    /// </summary>
    public class TempDatabase_Update
    {
        private List<Master_BO> Get_Master_List(string table)
        {
            try
            {
                using (SQLiteConnection con = new DataBase().Get_Connection())
                {
                    // The table name is joined into the SQL, and only the fixed names below are
                    // passed. Ordering by rowid gives the order in which the rows were inserted.
                    return con.Query<Master_BO>("SELECT _Code, _Name FROM " + table + " ORDER BY rowid");
                }
            }
            catch (Exception ex)
            {
                // Any failure gives an empty list, just as an empty table does.
                return new List<Master_BO>();
            }
        }

        public List<Master_BO> Get_Status_List()
        {
            return Get_Master_List("LT_Status");
        }

        public List<Master_BO> Get_SalesLocation_List()
        {
            return Get_Master_List("LT_Sales_Location");
        }

        public List<Master_BO> Get_Customer_Type_List()
        {
            return Get_Master_List("LT_Customer_Type");
        }

        public List<Master_BO> Get_Officer_List()
        {
            return Get_Master_List("LT_Officer");
        }

        public List<Master_BO> Get_Officer_List_With_Please_Select()
        {
            List<Master_BO> list = Get_Officer_List();
            // The list is new on each call, so the insert touches no other caller's list. With two
            // officers the list has three entries, and position 0 holds code "0".
            list.Insert(0, new Master_BO { _Code = "0", _Name = "Please select" });
            return list;
        }
    }
}
