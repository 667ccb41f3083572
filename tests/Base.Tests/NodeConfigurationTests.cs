/*
 * Tests NodeConfiguration.readCfgFile by writing nodecfg.xml into a fresh temporary directory and
 * making it the current directory for the test's duration. One test checks that the attributes of
 * SYSTEM, GATEWAYNODE, MAINDATABASE and LOGDATABASE land in the matching properties, with the
 * ports read as unsigned numbers. The other checks that a missing file surfaces as
 * FileNotFoundException.
 */
using System;
using System.IO;
using Configuration;
using Xunit;

namespace Base.Tests
{
    public class NodeConfigurationTests
    {
        // readCfgFile reads nodecfg.xml from the current directory.
        static void InTempDirectory(Action<string> test)
        {
            string old = Environment.CurrentDirectory;
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                Environment.CurrentDirectory = dir;
                test(dir);
            }
            finally
            {
                // The current directory is process-wide, so it is put back before the delete;
                // Windows will not remove a directory that is in use as the current one. Delete
                // errors are swallowed so that cleanup never hides the test's own result.
                Environment.CurrentDirectory = old;
                try { Directory.Delete(dir, true); } catch { }
            }
        }

        [Fact]
        public void ReadCfgFile_TakesTheNodeAndDatabaseSettings()
        {
            InTempDirectory(dir =>
            {
                File.WriteAllText(Path.Combine(dir, "nodecfg.xml"),
                    "<CONFIG><SYSTEM SERIAL=\"SN-42\"/>" +
                    "<GATEWAYNODE NAME=\"Node1\" IP=\"127.0.0.1\"/>" +
                    "<MAINDATABASE IP=\"127.0.0.1\" PORT=\"3306\" USER=\"main\"/>" +
                    "<LOGDATABASE IP=\"127.0.0.1\" PORT=\"3307\" USER=\"log\"/></CONFIG>");

                var cfg = new NodeConfiguration();
                cfg.readCfgFile();

                Assert.Equal("SN-42", cfg.SerialNumber);
                Assert.Equal("Node1", cfg.NodeName);
                Assert.Equal("127.0.0.1", cfg.Node_IP);
                Assert.Equal(3306u, cfg.MainDataBase_Port);
                Assert.Equal("main", cfg.MainDataBase_User);
                Assert.Equal(3307u, cfg.LogDataBase_Port);
                Assert.Equal("log", cfg.LogDataBase_User);
            });
        }

        [Fact]
        public void ReadCfgFile_WithoutFile_ThrowsFileNotFound()
        {
            InTempDirectory(dir => Assert.Throws<FileNotFoundException>(() => new NodeConfiguration().readCfgFile()));
        }
    }
}
