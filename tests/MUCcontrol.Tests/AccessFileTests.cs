using System;
using System.IO;
using CommonData;
using MUCcontrol.Template.FileHandler;
using Xunit;

namespace MUCcontrol.Tests
{
    public class AccessFileTests
    {
        // the access file of the template run may leave out its optional columns (here push target
        // and status): the meter still gets its user and type from its row
        [Fact]
        public void AccessFileWithoutOptionalColumns_MeterGetsItsRow()
        {
            string file = Path.Combine(Path.GetTempPath(), "access-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(file, "FILEID;meteraccess-file\nServer_ID;User_Name;User_Password;AES_Key;Meter_Type\n" +
                "01A815743145040102;m1;p1;;Gas\n01A815743145040103;m2;p2;;Electric\n");
            try
            {
                Device meter = new Device { ServerId = "0x01A815743145040103" };
                DeviceList devices = new DeviceList();
                devices.Add(meter.ServerId, meter);
                CommonResult result = new CommonResult { success = true };

                Access access = new Access();
                access.filePath = file;
                access.createDataMember(ref result, devices);

                Assert.True(result.success);
                Assert.Equal("m2", meter.Username);
                Assert.Equal(Device.eMeterType.Electric, meter.MeterType);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
