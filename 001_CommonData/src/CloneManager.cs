using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CommonData
{
    /// <summary>
    /// Bietet eine generische Clone-Methode für Referenztypen an.
    /// 
    /// Weiterhin muss der Attribut 'Serializable' vor der Klasse stehen.
    /// </summary>
    public static class CloneManager
    {
        /// <summary>
        /// Generische Methode zum Clonen von .NET-Klassen
        /// </summary>
        /// <typeparam name="T">Referenztyp der Instanz</typeparam>
        /// <param name="instance">zu clonende Instanz</param>
        public static T Clone<T>(T instance) where T : class
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // serialize als byte[]
                formatter.Serialize(ms, instance);
                // Rewind before reading back, because Serialize leaves the position at the end and
                // Deserialize would otherwise find no data. T and every object it references must
                // be marked Serializable or Serialize throws.
                ms.Seek(0, SeekOrigin.Begin);
                // deserialize als Referenztyp T
                return formatter.Deserialize(ms) as T;
            }
        }
    }
}
