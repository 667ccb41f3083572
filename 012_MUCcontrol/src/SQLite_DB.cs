/*
 * Keeps per-server records in a local SQLite file with two tables keyed by ServerId: access rows
 * (status, username, password, comment) and communication rows (status, LAN IP, IPT call, modem
 * call, type, manufacturer, comment). The expected order is setPath to pick a folder if needed,
 * then connectToDB to open the shared connection, then initDB to create the tables and add any
 * missing comment columns, and after that the get, set, delete and clear methods. Each data method
 * builds its own command on the one connection field, catches every exception, and reports its
 * outcome only as a bool. Setters look up the id first and then either update the existing row or
 * insert a new one. List methods page results with LIMIT and copy columns into nested Device
 * objects by column name.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace MUCcontrol
{
    /// <summary>
    /// Instances share the static connection string but each holds its own connection, so every
    /// instance must call connectToDB before use.
    /// </summary>
    public class SQLite_DB
    {
        /// <summary>
        /// A bare file name, which setPath joins onto a folder; on its own it is used as the data
        /// source exactly as written.
        /// </summary>
        public static string dataSource = "SQLiteDB.db";
        /// <summary>
        /// Static and built once from dataSource; setPath replaces it for every instance, and
        /// connectToDB reads it to decide whether to reopen.
        /// </summary>
        public static string connectionString = "Data Source=" + dataSource;
        /// <summary>
        /// Starts equal to connectionString, so the first connectToDB opens only because connection
        /// is still null; after that it holds the string of the last opened connection.
        /// </summary>
        public static string lastConnectionString = connectionString;

        /// <summary>
        /// Null until connectToDB runs; every command in this class is created on it, so calling
        /// data methods first leaves the commands unable to run and they return false from their
        /// catch blocks.
        /// </summary>
        public System.Data.SQLite.SQLiteConnection connection = null;

        public SQLite_DB()
        {
        }

        /// <summary>
        /// Returns true only when the folder exists; otherwise connectionString keeps its previous
        /// value and false is returned.
        /// </summary>
        public bool setPath(String path)
        {
            bool success = false;
            try
            {
                // Directory.Exists returns false for null, empty or missing paths rather than
                // throwing, so those all fall through to false.
                if (Directory.Exists(path))
                {
                    // For example, a path of "C:\data" gives the connection string "Data
                    // Source=C:\data\SQLiteDB.db"; nothing is reopened here, connectToDB must be
                    // called to use the new file.
                    string dbPath = Path.Combine(path, dataSource);
                    connectionString = "Data Source=" + dbPath;
                    success = true;
                }
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Opens a connection when there is none or when setPath has changed the connection string
        /// since the last open; with neither, the call does nothing.
        /// </summary>
        public void connectToDB()
        {
            if (connection == null || connectionString != lastConnectionString)
            {
                connection = new System.Data.SQLite.SQLiteConnection();
                connection.ConnectionString = connectionString;
                // Unlike the data methods, Open is not inside a try, so a failure here reaches the
                // caller, and lastConnectionString is then left unchanged so the next call tries
                // again.
                connection.Open();
                // Recording the string only after a successful Open is what makes repeated calls
                // with the same path no-ops.
                lastConnectionString = connectionString;
            }
        }

        /// <summary>
        /// Safe to repeat because both creates use IF NOT EXISTS; ServerId is the primary key of
        /// each table, which limits each table to one row per id and is what INSERT OR REPLACE in
        /// the setters relies on.
        /// </summary>
        public void initDB()
        {
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                // The access table includes AccessCmt here, so a freshly created table already has
                // the column that UpdateTableIfNecessary would otherwise add.
                st.CommandText = 
                    "CREATE TABLE IF NOT EXISTS [Tbl_AccessData](" +
                    "[ServerId] varchar(120) PRIMARY KEY," +
                    "[Status] varchar(250)," +
                    "[Username] varchar(120)," +
                    "[Password] varchar(120)," +
                    "[AccessCmt] varchar(250)" +
                    ");";
                st.ExecuteNonQuery();

                // ComDataCmt is likewise part of the fresh schema, and the setters and list
                // methods that name it depend on it existing.
                st.CommandText = 
                    "CREATE TABLE IF NOT EXISTS [Tbl_ComData](" +
                    "[ServerId] varchar(120) PRIMARY KEY," +
                    "[Status] varchar(250)," +
                    "[IP] varchar(60)," +
                    "[IPTCall] varchar(120)," +
                    "[ModemCall] varchar(60)," +
                    "[Type] varchar(120)," +
                    "[Manufacturer] varchar(120)," +
                    "[ComDataCmt] varchar(250)" +
                    ");";
                st.ExecuteNonQuery();

                st.Dispose();

                // Runs after both creates so the ALTER statements always find their tables; any
                // exception earlier in the try skips this call and the rest silently.
                UpdateTableIfNecessary();
            }
            catch
            { }
        }

        /// <summary>
        /// Adds AccessCmt and ComDataCmt to tables whose stored schema lacks them, checking each
        /// table in turn and altering only when the name is not found.
        /// </summary>
        public void UpdateTableIfNecessary()
        {
            bool bColumnExists = false;

            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                // sqlite_master keeps each table's CREATE text in its SQL column, and ADD COLUMN
                // rewrites that text, so a LIKE match on the column name shows the column is
                // present.
                st.CommandText = 
                    "SELECT SQL FROM sqlite_master WHERE tbl_name = 'Tbl_AccessData' AND SQL LIKE '%AccessCmt%';";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                // The query selects one column, so any row read means a match; no row leaves the
                // flag false.
                if (rd.Read() && rd.FieldCount > 0)
                {
                    // Column exists!
                    bColumnExists = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }

            // If the check itself failed, the flag is still false and the ALTER is attempted;
            // should the column already exist, SQLite rejects the duplicate and the catch absorbs
            // it.
            if (!bColumnExists)
            {
                try
                {
                    System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                    st.CommandText =
                        "ALTER TABLE [Tbl_AccessData] ADD COLUMN [AccessCmt] varchar(250);";
                    st.ExecuteNonQuery();

                    st.Dispose();
                }
                catch
                { }
            }

            // Cleared so the result for the access table does not carry over into the check of the
            // communication table.
            bColumnExists = false;

            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText = 
                    "SELECT SQL FROM sqlite_master WHERE tbl_name = 'Tbl_ComData' AND SQL LIKE '%ComDataCmt%';";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                if (rd.Read() && rd.FieldCount > 0)
                {
                    // Column exists!
                    bColumnExists = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }

            if (!bColumnExists)
            {
                try
                {
                    System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                    st.CommandText =
                        "ALTER TABLE [Tbl_ComData] ADD COLUMN [ComDataCmt] varchar(250);";
                    st.ExecuteNonQuery();

                    st.Dispose();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Counts all communication rows; returns false and zero when the query fails.
        /// </summary>
        public bool getComDataCount(out int count)
        {
            bool success = false;
            count = 0;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText = "SELECT count(*) FROM [Tbl_ComData];";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                // count(*) always yields exactly one row, so Read is true whenever the query ran.
                if (rd.Read())
                {
                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            // SQLite names an unaliased result column after its expression text,
                            // so this literal must match the spelling used in the query; a
                            // different spelling would leave count at 0 while still returning
                            // true.
                            case "count(*)":
                                // The value goes through its string form to Int32, so a total
                                // above Int32.MaxValue throws here and the method returns false.
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }
                    success = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Creates or updates the Status and IP of one communication row without touching its other
        /// columns on update; each single quote in an argument is doubled, so "O'Neil" becomes
        /// 'O''Neil' inside the SQL text.
        /// </summary>
        public bool setComDataLan(string serverId, string status, string ip)
        {
            bool success = false;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                // The count for the id is 0 or 1 because ServerId is the primary key, which
                // decides between the update and insert branches below.
                st.CommandText =
                    "SELECT count(*) FROM [Tbl_ComData]" +
                    "WHERE (ServerId = '" + serverId.Replace("'", "''") + "') " +
                    "ORDER BY ServerId ASC LIMIT 0, 1";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();

                if (rd.Read())
                {
                    int count = 0;

                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "count(*)":
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }

                    // The reader is closed here so the read is finished before the same command
                    // object is given new text and executed again.
                    rd.Close();

                    if (count > 0)
                    {
                        // Only ServerId, Status and IP are assigned, leaving IPTCall, ModemCall,
                        // Type, Manufacturer and ComDataCmt as they were; ServerId is set to its
                        // own value.
                        st.CommandText =
                            "UPDATE [Tbl_ComData] SET " +
                            "ServerId='" + serverId.Replace("'", "''") + "'," +
                            "Status='" + status.Replace("'", "''") + "'," +
                            "IP='" + ip.Replace("'", "''") + "'" +
                            "WHERE (ServerId='" + serverId.Replace("'", "''") + "');";
                        count = st.ExecuteNonQuery();
                    }
                    else
                    {
                        // Reached only when no row had this id, so the OR REPLACE part does not
                        // replace anything here and the columns not listed start as NULL.
                        st.CommandText =
                            "INSERT OR REPLACE INTO [Tbl_ComData] (ServerId, Status, IP)" +
                            "VALUES('" + serverId.Replace("'", "''") + "','" +
                            status.Replace("'", "''") + "','" +
                            ip.Replace("'", "''") + "')";
                        count = st.ExecuteNonQuery();
                    }
                }

                // success becomes true whenever no exception occurred, whatever number of rows the
                // write affected; a null argument throws at its Replace call and yields false
                // instead.
                st.Dispose();

                success = true;
            }
            catch
            { }

            return success;
        }

        /// <summary>
        /// Same lookup-then-write pattern as setComDataLan, writing IPTCall instead of IP alongside
        /// Status.
        /// </summary>
        public bool setComDataIpt(string serverId, string status, string iptCall)
        {
            bool success = false;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "SELECT count(*) FROM [Tbl_ComData]" +
                    "WHERE (ServerId = '" + serverId.Replace("'", "''") + "') " +
                    "ORDER BY ServerId ASC LIMIT 0, 1";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();

                if (rd.Read())
                {
                    int count = 0;

                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "count(*)":
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }

                    rd.Close();

                    if (count > 0)
                    {
                        // Leaves IP, ModemCall, Type, Manufacturer and ComDataCmt untouched on an
                        // existing row.
                        st.CommandText =
                            "UPDATE [Tbl_ComData] SET " +
                            "ServerId='" + serverId.Replace("'", "''") + "'," +
                            "Status='" + status.Replace("'", "''") + "'," +
                            "IPTCall='" + iptCall.Replace("'", "''") + "'" +
                            "WHERE (ServerId='" + serverId.Replace("'", "''") + "');";
                        count = st.ExecuteNonQuery();
                    }
                    else
                    {
                        // A new row gets only ServerId, Status and IPTCall; the other columns
                        // start as NULL, which the readers later turn into empty strings.
                        st.CommandText =
                            "INSERT OR REPLACE INTO [Tbl_ComData] (ServerId, Status, IPTCall)" +
                            "VALUES('" + serverId.Replace("'", "''") + "','" +
                            status.Replace("'", "''") + "','" +
                            iptCall.Replace("'", "''") + "')";
                        count = st.ExecuteNonQuery();
                    }
                }

                st.Dispose();

                success = true;
            }
            catch
            { }

            return success;
        }

        /// <summary>
        /// Same pattern as setComDataLan, writing ModemCall with Status; a null modemCall throws at
        /// Replace in either branch and the method returns false.
        /// </summary>
        public bool setComDataModem(string serverId, string status, string modemCall)
        {
            bool success = false;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "SELECT count(*) FROM [Tbl_ComData]" +
                    "WHERE (ServerId = '" + serverId.Replace("'", "''") + "') " +
                    "ORDER BY ServerId ASC LIMIT 0, 1";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();

                if (rd.Read())
                {
                    int count = 0;

                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "count(*)":
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }

                    rd.Close();

                    if (count > 0)
                    {
                        // Leaves IP, IPTCall, Type, Manufacturer and ComDataCmt as they were.
                        st.CommandText =
                            "UPDATE [Tbl_ComData] SET " +
                            "ServerId='" + serverId.Replace("'", "''") + "'," +
                            "Status='" + status.Replace("'", "''") + "'," +
                            "ModemCall='" + modemCall.Replace("'", "''") + "'" +
                            "WHERE (ServerId='" + serverId.Replace("'", "''") + "');";
                        count = st.ExecuteNonQuery();
                    }
                    else
                    {
                        st.CommandText =
                            "INSERT OR REPLACE INTO [Tbl_ComData] (ServerId, Status, ModemCall)" +
                            "VALUES('" + serverId.Replace("'", "''") + "','" +
                            status.Replace("'", "''") + "','" +
                            modemCall.Replace("'", "''") + "')";
                        count = st.ExecuteNonQuery();
                    }
                }

                st.Dispose();

                success = true;
            }
            catch
            { }

            return success;
        }

        /// <summary>
        /// Same pattern, but writes two columns, Type and Manufacturer, together with Status.
        /// </summary>
        public bool setComDataExtention(string serverId, string status, string type, string manufacturer)
        {
            bool success = false;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "SELECT count(*) FROM [Tbl_ComData]" +
                    "WHERE (ServerId = '" + serverId.Replace("'", "''") + "') " +
                    "ORDER BY ServerId ASC LIMIT 0, 1";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();

                if (rd.Read())
                {
                    int count = 0;

                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "count(*)":
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }

                    rd.Close();

                    if (count > 0)
                    {
                        // Both Type and Manufacturer are overwritten, so passing an empty string
                        // clears a stored value rather than keeping it.
                        st.CommandText =
                            "UPDATE [Tbl_ComData] SET " +
                            "ServerId='" + serverId.Replace("'", "''") + "'," +
                            "Status='" + status.Replace("'", "''") + "'," +
                            "Type='" + type.Replace("'", "''") + "'," +
                            "Manufacturer='" + manufacturer.Replace("'", "''") + "'" +
                            "WHERE (ServerId='" + serverId.Replace("'", "''") + "');";
                        count = st.ExecuteNonQuery();
                    }
                    else
                    {
                        st.CommandText =
                            "INSERT OR REPLACE INTO [Tbl_ComData] (ServerId, Status, Type, Manufacturer)" +
                            "VALUES('" + serverId.Replace("'", "''") + "','" +
                            status.Replace("'", "''") + "','" +
                            type.Replace("'", "''") + "','" +
                            manufacturer.Replace("'", "''") + "')";
                        count = st.ExecuteNonQuery();
                    }
                }

                st.Dispose();

                success = true;
            }
            catch
            { }

            return success;
        }

        /// <summary>
        /// Same pattern, writing the comment into ComDataCmt, a column that exists only once initDB
        /// has created or extended the table.
        /// </summary>
        public bool setComDataComment(string serverId, string status, string comment)
        {
            bool success = false;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "SELECT count(*) FROM [Tbl_ComData]" +
                    "WHERE (ServerId = '" + serverId.Replace("'", "''") + "') " +
                    "ORDER BY ServerId ASC LIMIT 0, 1";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();

                if (rd.Read())
                {
                    int count = 0;

                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "count(*)":
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }

                    rd.Close();

                    if (count > 0)
                    {
                        // Status is always rewritten alongside the comment, so callers must pass
                        // the current status to keep it.
                        st.CommandText =
                            "UPDATE [Tbl_ComData] SET " +
                            "ServerId='" + serverId.Replace("'", "''") + "'," +
                            "Status='" + status.Replace("'", "''") + "'," +
                            "ComDataCmt='" + comment.Replace("'", "''") + "'" +
                            "WHERE (ServerId='" + serverId.Replace("'", "''") + "');";
                        count = st.ExecuteNonQuery();
                    }
                    else
                    {
                        st.CommandText =
                            "INSERT OR REPLACE INTO [Tbl_ComData] (ServerId, Status, ComDataCmt)" +
                            "VALUES('" + serverId.Replace("'", "''") + "','" +
                            status.Replace("'", "''") + "','" +
                            comment.Replace("'", "''") + "')";
                        count = st.ExecuteNonQuery();
                    }
                }

                st.Dispose();

                success = true;
            }
            catch
            { }

            return success;
        }

        /// <summary>
        /// Writes any combination of communication fields for one id; a null argument means leave
        /// the column unchanged on update and store an empty string on insert.
        /// </summary>
        public bool setComData(string serverId, string status, 
            string ip, string iptCall, string modemCall, 
            string type, string manufacturer, string comment)
        {
            bool success = false;
            try
            {
                // A null or empty id skips the database entirely and returns false.
                if (serverId != null && serverId.Length > 0)
                {
                    System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                    st.CommandText =
                        "SELECT count(*) FROM [Tbl_ComData]" +
                        "WHERE (ServerId = '" + serverId.Replace("'", "''") + "') " +
                        "ORDER BY ServerId ASC LIMIT 0, 1";
                    System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();

                    if (rd.Read())
                    {
                        int count = 0;

                        for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                        {
                            String sCol = rd.GetName(nIndex);
                            switch (sCol)
                            {
                                case "count(*)":
                                    count = Convert.ToInt32(rd[sCol].ToString());
                                    break;
                            }
                        }

                        rd.Close();

                        // An existing row takes the partial update path; a missing row takes the
                        // full insert below.
                        if (count > 0)
                        {
                            // Only non-null fields are collected, so the SET clause lists exactly
                            // the columns the caller supplied.
                            Dictionary<String, String> kv = new Dictionary<String, String>();
                            if (status != null) kv.Add("Status", status);
                            if (ip != null) kv.Add("IP", ip);
                            if (iptCall != null) kv.Add("IPTCall", iptCall);
                            if (modemCall != null) kv.Add("ModemCall", modemCall);
                            if (type != null) kv.Add("Type", type);
                            if (manufacturer != null) kv.Add("Manufacturer", manufacturer);
                            if (comment != null) kv.Add("ComDataCmt", comment);

                            String sSQL1 = "UPDATE [Tbl_ComData] SET";
                            String sSQL2 = "";
                            String sSQL3 = "WHERE (ServerId='" + serverId.Replace("'", "''") + "');";

                            int cnt = 0;
                            foreach (String key in kv.Keys)
                            {
                                if (cnt > 0) sSQL2 += ", ";
                                sSQL2 += key + "='" + kv[key].Replace("'", "''") + "'";
                                cnt++;
                            }

                            st.CommandText = sSQL1 + " " + sSQL2 + " " + sSQL3;
                            // With every field null the SET clause would be empty, so no statement
                            // runs and the method still returns true.
                            if (kv.Count > 0)
                                count = st.ExecuteNonQuery();
                        }
                        else
                        {
                            // Nulls become empty strings here so each Replace below has a string
                            // to work on and the new row holds no NULLs in these columns.
                            if (status == null) status = "";
                            if (ip == null) ip = "";
                            if (iptCall == null) iptCall = "";
                            if (modemCall == null) modemCall = "";
                            if (type == null) type = "";
                            if (manufacturer == null) manufacturer = "";
                            if (comment == null) comment = "";

                            // Writes all eight columns at once, so a new row is fully populated
                            // even when only some fields were supplied.
                            st.CommandText =
                                "INSERT OR REPLACE INTO [Tbl_ComData] (ServerId, Status, IP, IPTCall, ModemCall, Type, Manufacturer, ComDataCmt)" +
                                "VALUES('" + serverId.Replace("'", "''") + "', '" +
                                status.Replace("'", "''") + "', '" +
                                ip.Replace("'", "''") + "', '" +
                                iptCall.Replace("'", "''") + "', '" +
                                modemCall.Replace("'", "''") + "', '" +
                                type.Replace("'", "''") + "', '" +
                                manufacturer.Replace("'", "''") + "', '" +
                                comment.Replace("'", "''") + "')";
                            count = st.ExecuteNonQuery();
                        }
                    }

                    st.Dispose();

                    success = true;
                }
            }
            catch
            { }

            return success;
        }

        /// <summary>
        /// Fetches one communication row; ComDataCmt is not selected, so no comment is returned
        /// here.
        /// </summary>
        public bool getComData(string serverId, out string status, 
            out string ip, out string iptCall, out string modemCall, 
            out string type, out string manufacturer)
        {
            bool success = false;
            // Every out value starts null and stays null when no row matches, letting callers tell
            // a missing row from stored empty values.
            status = null;
            ip = null;
            iptCall = null;
            modemCall = null;
            type = null;
            manufacturer = null;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "SELECT ServerId, Status, IP, IPTCall, ModemCall, Type, Manufacturer FROM [Tbl_ComData]" +
                    "WHERE (ServerId = '" + serverId.Replace("'", "''") + "') " +
                    "ORDER BY ServerId ASC LIMIT 0, 1";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                // LIMIT 0, 1 with a primary-key match yields at most one row, so this reads either
                // that row or nothing.
                if (rd.Read())
                {
                    // The ServerId column is selected but has no case below, so it is read past
                    // without being copied.
                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "Status":
                                // A NULL column arrives as DBNull, whose ToString is an empty
                                // string, so found rows never produce null outputs.
                                status = rd[sCol].ToString();
                                break;
                            case "IP":
                                ip = rd[sCol].ToString();
                                break;
                            case "IPTCall":
                                iptCall = rd[sCol].ToString();
                                break;
                            case "ModemCall":
                                modemCall = rd[sCol].ToString();
                                break;
                            case "Type":
                                type = rd[sCol].ToString();
                                break;
                            case "Manufacturer":
                                manufacturer = rd[sCol].ToString();
                                break;
                        }
                    }

                    success = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Counts communication rows where the filter appears anywhere in ServerId, IP, IPTCall,
        /// ModemCall, Type or Manufacturer; unlike getComDataList, ComDataCmt is not searched.
        /// </summary>
        public bool getComDataCount(String filter, out int count)
        {
            bool success = false;
            count = 0;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "SELECT count(*) FROM [Tbl_ComData]" +
                    "WHERE(ServerId LIKE @filter OR " +
                    "IP LIKE @filter OR " +
                    "IPTCall LIKE @filter OR " +
                    "ModemCall LIKE @filter OR " +
                    "Type LIKE @filter OR " +
                    "Manufacturer LIKE @filter);";
                // The filter is bound as a parameter and wrapped in % so it matches as a
                // substring, for example "abc" becomes "%abc%"; a null or empty filter gives "%%",
                // which matches any non-NULL value, and any % or _ inside the filter still acts as
                // a wildcard.
                st.Parameters.AddWithValue("@filter", "%" + filter + "%");
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                // SQLite LIKE ignores case for ASCII letters, so "ABC" and "abc" count the same
                // rows.
                if (rd.Read())
                {
                    count = 0;
                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "count(*)":
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }
                    success = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Returns one page of communication rows whose listed columns contain the filter, ordered
        /// by ServerId, as new Device objects.
        /// </summary>
        public bool getComDataList(String filter, int limitIndexFrom, int limitCount,
            out List<Device> deviceList)
        {
            bool success = false;
            // The list is created before the try, so callers get an empty list rather than null
            // even when the query fails.
            deviceList = new List<Device>();
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                // The paging numbers are spliced in as integers; for example limitIndexFrom 20 and
                // limitCount 10 gives "LIMIT 20, 10", which skips 20 matches and returns up to the
                // next 10.
                st.CommandText =
                    "SELECT ServerId, Status, IP, IPTCall, ModemCall, Type, Manufacturer, ComDataCmt FROM [Tbl_ComData]" +
                    "WHERE(ServerId LIKE @filter OR " +
                    "IP LIKE @filter OR " +
                    "IPTCall LIKE @filter OR " +
                    "ModemCall LIKE @filter OR " +
                    "Type LIKE @filter OR " +
                    "Manufacturer LIKE @filter OR " +
                    "ComDataCmt LIKE @filter)" +
                    "ORDER BY ServerId ASC" +
                    " LIMIT " + limitIndexFrom + ", " + limitCount + ";";
                st.Parameters.AddWithValue("@filter", "%" + filter + "%");
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                // success turns true only once a row is read, so an empty page returns false with
                // an empty list, the same as a failed query.
                while (rd.Read())
                {
                    // Device fields start as empty strings, and NULL columns also read back as
                    // empty, so every mapped field holds a string.
                    Device device = new Device();
                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "ServerId": device.serverId = rd[sCol].ToString(); break;
                            case "Status": device.status = rd[sCol].ToString(); break;
                            case "IP": device.lanIP = rd[sCol].ToString(); break;
                            case "IPTCall": device.iptCall = rd[sCol].ToString(); break;
                            case "ModemCall": device.modemCall = rd[sCol].ToString(); break;
                            case "Type": device.type = rd[sCol].ToString(); break;
                            case "Manufacturer": device.manufacturer = rd[sCol].ToString(); break;
                            case "ComDataCmt": device.comment = rd[sCol].ToString(); break;
                        }
                    }
                    deviceList.Add(device);
                    success = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Removes the row for one id; an id with no row still returns true, while a null id throws
        /// at Replace and returns false.
        /// </summary>
        public bool deleteComData(String serverId)
        {
            bool success = false;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "DELETE FROM [Tbl_ComData] WHERE (ServerId = '" + serverId.Replace("'", "''") + "');";
                st.ExecuteNonQuery();

                st.Dispose();

                success = true;
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Empties the communication table by dropping it and letting initDB build it again with
        /// the full current schema.
        /// </summary>
        public bool clearTableComData()
        {
            bool success = false;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "DROP TABLE [Tbl_ComData];";
                // If the table does not exist, this throws and initDB is skipped, so the method
                // returns false.
                st.ExecuteNonQuery();

                st.Dispose();

                // initDB catches its own errors, so the returned true reflects only that the DROP
                // ran.
                initDB();

                success = true;
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Counts all access rows, reading the count(*) column the same way as getComDataCount.
        /// </summary>
        public bool getAccessDataCount(out int count)
        {
            bool success = false;
            count = 0;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText = "SELECT count(*) FROM [Tbl_AccessData];";
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                if (rd.Read())
                {
                    count = 0;
                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "count(*)":
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }
                    success = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Counts access rows whose ServerId contains the filter; it searches no other column, and
        /// a null or empty filter matches every row with a non-NULL id.
        /// </summary>
        public bool getAccessDataCount(String filter, out int count)
        {
            bool success = false;
            count = 0;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText = 
                    "SELECT count(*) FROM [Tbl_AccessData]" +
                    "WHERE(ServerId LIKE @filter);";
                st.Parameters.AddWithValue("@filter", "%" + filter + "%");
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                if (rd.Read())
                {
                    count = 0;
                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "count(*)":
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }
                    success = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Writes any combination of access fields for one id, with the same null rules as
        /// setComData: null leaves a column unchanged on update and becomes an empty string on
        /// insert.
        /// </summary>
        public bool setAccessData(string serverId, string status, string username, string password, string comment)
        {
            bool success = false;
            try
            {
                // A null or empty id returns false without querying.
                if (serverId != null && serverId.Length > 0)
                {
                    System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                    st.CommandText =
                        "SELECT count(*) FROM [Tbl_AccessData]" +
                        "WHERE (ServerId = '" + serverId.Replace("'", "''") + "') " +
                        "ORDER BY ServerId ASC LIMIT 0, 1";
                    System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();

                    if (rd.Read())
                    {
                        int count = 0;

                        for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                        {
                            String sCol = rd.GetName(nIndex);
                            switch (sCol)
                            {
                                case "count(*)":
                                    count = Convert.ToInt32(rd[sCol].ToString());
                                    break;
                            }
                        }

                        rd.Close();

                        if (count > 0)
                        {
                            // Only supplied fields go into the SET clause, for example only a new
                            // password updates Password alone and keeps Status, Username and
                            // AccessCmt.
                            Dictionary<String, String> kv = new Dictionary<String, String>();
                            if (status != null) kv.Add("Status", status);
                            if (username != null) kv.Add("Username", username);
                            if (password != null) kv.Add("Password", password);
                            if (comment != null) kv.Add("AccessCmt", comment);

                            String sSQL1 = "UPDATE [Tbl_AccessData] SET";
                            String sSQL2 = "";
                            String sSQL3 = "WHERE (ServerId='" + serverId.Replace("'", "''") + "');";

                            int cnt = 0;
                            foreach (String key in kv.Keys)
                            {
                                if (cnt > 0) sSQL2 += ", ";
                                sSQL2 += key + "='" + kv[key].Replace("'", "''") + "'";
                                cnt++;
                            }

                            st.CommandText = sSQL1 + " " + sSQL2 + " " + sSQL3;
                            // When all four fields are null no statement runs, yet success still
                            // becomes true below.
                            if (kv.Count > 0)
                                count = st.ExecuteNonQuery();
                        }
                        else
                        {
                            // Empty strings replace nulls so the insert stores no NULLs and every
                            // Replace call has a string to work on.
                            if (status == null) status = "";
                            if (username == null) username = "";
                            if (password == null) password = "";
                            if (comment == null) comment = "";

                            st.CommandText =
                                "INSERT OR REPLACE INTO [Tbl_AccessData] (ServerId, Status, Username, Password, AccessCmt)" +
                                "VALUES('" + serverId.Replace("'", "''") + "', '" +
                                status.Replace("'", "''")  + "', '" +
                                username.Replace("'", "''") + "', '" +
                                password.Replace("'", "''") + "', '" +
                                comment.Replace("'", "''") + "')";
                            count = st.ExecuteNonQuery();
                        }
                    }

                    st.Dispose();

                    success = true;
                }
            }
            catch
            { }

            return success;
        }

        /// <summary>
        /// Fetches one access row by id; outputs stay null unless a row is found, and NULL columns
        /// come back as empty strings.
        /// </summary>
        public bool getAccessData(string serverId, out string status, out string username, out string password, 
            out string comment)
        {
            bool success = false;
            status = null;
            username = null;
            password = null;
            comment = null;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "SELECT ServerId, Status, Username, Password, AccessCmt FROM [Tbl_AccessData] " +
                    "WHERE (ServerId = @serverId) " +
                    "ORDER BY ServerId ASC LIMIT 0, 1";
                // The id is bound as a parameter, and a null id is turned into an empty string
                // instead of throwing; since setAccessData refuses empty ids, that normally finds
                // no row and returns false.
                st.Parameters.AddWithValue("@serverId", serverId ?? "");
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                if (rd.Read())
                {
                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "Status":
                                status = rd[sCol].ToString();
                                break;
                            case "Username":
                                username = rd[sCol].ToString();
                                break;
                            case "Password":
                                password = rd[sCol].ToString();
                                break;
                            case "AccessCmt":
                                comment = rd[sCol].ToString();
                                break;
                        }
                    }

                    success = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Counts access rows joined to their communication row; an access row without a
        /// communication row is matched on its own ServerId, while one with a match is found
        /// through any communication column, including ComDataCmt.
        /// </summary>
        public bool getAccessComsDataCount(String filter, out int count)
        {
            bool success = false;
            count = 0;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                // ServerId is the primary key of both tables, so the LEFT JOIN gives at most one
                // joined row per access row and rows found only in Tbl_ComData are never counted.
                st.CommandText =
                    "SELECT count(*) FROM [Tbl_AccessData] AS t1 " +
                    "LEFT JOIN [Tbl_ComData] AS t2 ON (t1.ServerId = t2.ServerId) " +
                    "WHERE (" +
                        "(" +
                        "(t1.ServerId LIKE @filter AND (t2.ServerId is null)) " +
                        "OR t2.ServerId LIKE @filter OR " +
                        "t2.IP LIKE @filter OR " +
                        "t2.IPTCall LIKE @filter OR " + 
                        "t2.ModemCall LIKE @filter OR " +
                        "t2.Type LIKE @filter OR " +
                        "t2.Manufacturer LIKE @filter OR " +
                        "t2.ComDataCmt LIKE @filter" +
                        ")" +
                    ");";
                st.Parameters.AddWithValue("@filter", "%" + filter + "%");
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                if (rd.Read())
                {
                    count = 0;
                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "count(*)":
                                count = Convert.ToInt32(rd[sCol].ToString());
                                break;
                        }
                    }
                    success = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Pages through the same joined result that getAccessComsDataCount counts, building one
        /// Device per joined row.
        /// </summary>
        public bool getAccessComDataList(String filter, int limitIndexFrom, int limitCount,
            out List<Device> deviceList)
        {
            bool success = false;
            deviceList = new List<Device>();
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                // Both tables are selected with *, so the reader carries each table's columns, and
                // names such as ServerId and Status appear more than once.
                st.CommandText =
                    "SELECT DISTINCT t1.*, t2.* FROM [Tbl_AccessData] AS t1 " +
                    "LEFT JOIN [Tbl_ComData] AS t2 ON (t1.ServerId = t2.ServerId) " +
                    "WHERE (" +
                        "(" +
                        "(t1.ServerId LIKE @filter AND (t2.ServerId is null)) " +
                        "OR t2.ServerId LIKE @filter OR " +
                        "t2.IP LIKE @filter OR " +
                        "t2.IPTCall LIKE @filter OR " +
                        "t2.ModemCall LIKE @filter OR " +
                        "t2.Type LIKE @filter OR " +
                        "t2.Manufacturer LIKE @filter OR " +
                        "t2.ComDataCmt LIKE @filter" +
                        ")" +
                    ")" +
                    "ORDER BY ServerId ASC" +
                    " LIMIT " + limitIndexFrom + ", " + limitCount + ";";
                st.Parameters.AddWithValue("@filter", "%" + filter + "%");
                System.Data.SQLite.SQLiteDataReader rd = st.ExecuteReader();
                while (rd.Read())
                {
                    Device device = new Device();
                    // Columns are visited in reader order, so when a name appears twice the value
                    // read later is the one left in the Device.
                    for (int nIndex = 0; nIndex < rd.FieldCount; nIndex++)
                    {
                        String sCol = rd.GetName(nIndex);
                        switch (sCol)
                        {
                            case "ServerId": device.serverId = rd[sCol].ToString(); break;
                            case "Status": device.status = rd[sCol].ToString(); break;
                            // Username and Password are matched and skipped, so these Device
                            // objects keep empty username and password fields.
                            case "Username": break;
                            case "Password": break;
                            case "IP": device.lanIP = rd[sCol].ToString(); break;
                            case "IPTCall": device.iptCall = rd[sCol].ToString(); break;
                            case "ModemCall": device.modemCall = rd[sCol].ToString(); break;
                            case "Type": device.type = rd[sCol].ToString(); break;
                            case "Manufacturer": device.manufacturer = rd[sCol].ToString(); break;
                            case "ComDataCmt": device.comment = rd[sCol].ToString(); break;
                        }
                    }
                    deviceList.Add(device);
                    // As in getComDataList, an empty page and a failed query both return false
                    // with an empty list.
                    success = true;
                }

                rd.Dispose();
                rd.Close();

                st.Dispose();
            }
            catch
            { }

            return success;
        }

        /// <summary>
        /// Removes one access row by id; a missing id still returns true, and the communication row
        /// for that id is left in place.
        /// </summary>
        public bool deleteAccessData(String serverId)
        {
            bool success = false;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText =
                    "DELETE FROM [Tbl_AccessData] WHERE (ServerId = '" + serverId.Replace("'", "''") + "');";
                st.ExecuteNonQuery();

                st.Dispose();

                success = true;
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Drops the access table and recreates it through initDB; a missing table makes the DROP
        /// throw, so initDB is skipped and the result is false.
        /// </summary>
        public bool clearTableAccessData()
        {
            bool success = false;
            try
            {
                System.Data.SQLite.SQLiteCommand st = new System.Data.SQLite.SQLiteCommand(connection);

                st.CommandText = "DROP TABLE [Tbl_AccessData];";
                st.ExecuteNonQuery();

                st.Dispose();

                // Errors during the recreate are caught inside initDB and do not change the
                // returned true.
                initDB();

                success = true;
            }
            catch
            { }
            return success;
        }

        /// <summary>
        /// Plain data holder filled by the two list methods; every field starts as an empty string,
        /// so columns a query does not supply read as "" rather than null.
        /// </summary>
        public class Device
        {
            public String serverId = "";
            public String username = "";
            public String password = "";
            /// <summary>
            /// Filled from the IP column of Tbl_ComData.
            /// </summary>
            public String lanIP = "";
            public String iptCall = "";
            public String modemCall = "";
            public String type = "";
            public String manufacturer = "";
            public String status = "";
            /// <summary>
            /// Filled from ComDataCmt; the AccessCmt column is not mapped into this field by the
            /// list methods.
            /// </summary>
            public String comment = "";
        }
    }
}
