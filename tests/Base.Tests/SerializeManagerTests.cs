/*
 * Checks that SerializeManager writes an object to a file and reads it back, and that failures
 * come back as false rather than as exceptions.
 */
using System.Collections.Generic;
using System.IO;
using CommonData;
using Xunit;

namespace Base.Tests
{
    public class SerializeManagerTests
    {
        [Fact]
        public void SaveAndLoad_GiveBackTheSameData()
        {
            string path = Path.GetTempFileName();
            try
            {
                var data = new Dictionary<string, int> { { "NTP", 1 }, { "PUSH", 2 } };
                Assert.True(SerializeManager.Serialize(data, path));

                object back;
                Assert.True(SerializeManager.Deserialize(path, out back));
                // Assert.Equal compares the dictionaries entry by entry, so the reloaded copy
                // passes if it holds the same keys and values.
                Assert.Equal(data, (Dictionary<string, int>)back);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void SaveAndLoad_Failures_ReturnFalseWithoutThrowing()
        {
            string path = Path.GetTempFileName();
            try
            {
                Assert.False(SerializeManager.Serialize(null, path));
                Assert.False(SerializeManager.Serialize(new EditStatus(), path)); // not [Serializable]

                object back;
                Assert.False(SerializeManager.Deserialize(path + ".missing", out back));
                // A failed load also sets the out value to null.
                Assert.Null(back);
                // This makes the file exist but hold no serialized object.
                File.WriteAllText(path, "no serialized object");
                Assert.False(SerializeManager.Deserialize(path, out back));
            }
            finally { File.Delete(path); }
        }
    }
}
