// Stand-in for the outside licence library "dntlic" (not on these machines).
// It always refuses: the level it gives is None, no days remain, and no key,
// setting or date makes it grant more. It writes the licence request file it is asked for.
using System;
using System.IO;

namespace dntlic
{
    public class Licence
    {
        public enum Level { None, Basic, Extended, Service, MUCCfg }

        private readonly string vendor;
        private readonly string product;
        private readonly int majorVersion;

        public Licence(string vendor, string product, int majorVersion)
        {
            this.vendor = vendor;
            this.product = product;
            this.majorVersion = majorVersion;
        }

        public Level GetLevelWithRestricted1Timeout(int keyIndex, string dateKey, out int restDays)
        {
            restDays = 0;
            return Level.None;
        }

        public void GetRequestLicence(string filepath, string comment)
        {
            File.WriteAllText(filepath, "Vendor=" + vendor + Environment.NewLine
                + "Product=" + product + Environment.NewLine
                + "Version=" + majorVersion + Environment.NewLine
                + "Machine=" + Environment.MachineName + Environment.NewLine
                + "Comment=" + comment + Environment.NewLine);
        }

        public override string ToString()
        {
            return "No licence present for " + vendor + " " + product + " " + majorVersion + ".";
        }
    }
}
