/*
 * Wraps an external licence class. Each method builds a licence object for the same application
 * identity and this assembly's major version, then requests a licence file, checks the level or
 * returns the licence description. CheckLicense also stores the level and the remaining days in
 * static fields, so later reads need no new check.
 */
using System;
using System.Linq;

namespace CommonData
{
    public class ToolLicense
    {
        /// <summary>
        /// CurrentLicenseLevel is null and RestDays is -1 until CheckLicense has run.
        /// </summary>
        public static dntlic.Licence.Level? CurrentLicenseLevel = null;
        public static int RestDays = -1;

        public void LicenseRequest(string filepath, String comment)
        {
            dntlic.Licence license = new dntlic.Licence("DNT", "MUCset",
                                             System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major);

            license.GetRequestLicence(filepath, comment);
        }

        public dntlic.Licence.Level CheckLicense()
        {
            dntlic.Licence license = new dntlic.Licence("DNT", "MUCset",
                                             System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major);

            // RestDays is the out argument, so this call writes the static field directly.
            dntlic.Licence.Level retval = license.GetLevelWithRestricted1Timeout(90 /*VERSION key index from dntlic.dll */, "L_V2107"/* new date */, out RestDays);


            ToolLicense.CurrentLicenseLevel = retval;

            return retval;
        }

        public String GetLicenseInformation()
        {
            dntlic.Licence license = new dntlic.Licence("DNT", "MUCset",
                                             System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major);

            return license.ToString();
        }
    }
}
