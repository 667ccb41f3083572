/*
 * Writes an object to a file and reads one back with BinaryFormatter. Both methods report success
 * as a bool and catch every exception instead of passing it on.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CommonData
{
    public class SerializeManager
    {
        public static bool Serialize(object obj, String filename)
        {
            bool ret = false;

            try
            {
                // FileMode.Create creates or truncates the file before the null check, so a null
                // obj leaves an empty file and returns false, and a failed write can leave a
                // partial file.
                using (FileStream fs = new FileStream(filename, FileMode.Create))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    try
                    {
                        //Wenn das zu serialisierende Object nicht NULL ist
                        if (obj != null)
                        {
                            formatter.Serialize(fs, obj);
                            ret = true;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    finally
                    {
                        fs.Close();
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Returns true only when a non-null object was read; a missing file or unreadable content
        /// gives false with obj left null.
        /// </summary>
        public static bool Deserialize(String filename, out object obj)
        {
            bool ret = false;
            obj = null;
            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open))
                {
                    try
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        obj = formatter.Deserialize(fs);

                        if (obj != null)
                        {
                            ret = true;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    finally
                    {
                        fs.Close();
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return ret;
        }
    }
}
