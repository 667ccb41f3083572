/*
 * Writes access data for one server ID into a SQLite file created in a fresh temporary folder,
 * overwrites part of it, and reads it back. The database is prepared in a fixed order: setPath,
 * then connectToDB, then initDB. SQLite_DB.connectionString is static, so it is saved first and
 * put back in finally, and the temporary folder is removed there as well.
 */
using System;
using System.IO;
using MUCcontrol;
using Xunit;

namespace MUCcontrol.Tests
{
    public class SQLiteDbTests
    {
        [Fact]
        public void AccessDataRowIsStoredAndReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "muc-sqlite-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string saved = SQLite_DB.connectionString;
            try
            {
                SQLite_DB db = new SQLite_DB();
                Assert.True(db.setPath(dir));
                db.connectToDB();
                db.initDB();

                // The password contains a single quote, to check that it is stored and read back
                // exactly as written.
                Assert.True(db.setAccessData("0A01495452000012AB", "new", "operator", "pa'ss", "first"));
                // a second write of the same server ID updates the row
                Assert.True(db.setAccessData("0A01495452000012AB", "checked", null, null, null));

                string status, user, password, comment;
                Assert.True(db.getAccessData("0A01495452000012AB", out status, out user, out password, out comment));
                Assert.Equal("checked", status);
                Assert.Equal("operator", user);
                Assert.Equal("pa'ss", password);
                Assert.Equal("first", comment);
                Assert.True(File.Exists(Path.Combine(dir, SQLite_DB.dataSource)));

                // An unknown server ID makes getAccessData return false.
                Assert.False(db.getAccessData("unknown", out status, out user, out password, out comment));
                db.connection.Close();
            }
            finally
            {
                SQLite_DB.connectionString = saved;
                // Any error while deleting the folder is swallowed, so cleanup cannot fail the
                // test.
                try { Directory.Delete(dir, true); } catch { }
            }
        }
    }
}
