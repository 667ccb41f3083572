using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.IO;

namespace MUCcontrol.Remoting.FileHandler
{
    /// <summary>
    /// <p>Beschreibung:
    /// Erstellt Klonobjekte.
    /// </p>
    /// </summary>
    public static class CloneManager
    {
        /// <summary>
        /// Klont das Objekt.
        /// </summary>
        /// <typeparam name="T">Zu klonender Typ.</typeparam>
        /// <param name="instance">Referenz auf das Objekt.</param>
        /// <returns>Kopie des Objekts.</returns>
        public static T Clone<T>(T instance) where T: class {
            // Deep copy through binary serialization; every type in the object graph must be
            // marked Serializable, otherwise Serialize throws.
            BinaryFormatter bf = new BinaryFormatter();
            System.IO.MemoryStream memStream = new System.IO.MemoryStream();

            bf.Serialize(memStream, instance);
            // The stream is rewound so deserialization reads from the first byte written.
            memStream.Seek(0, SeekOrigin.Begin);

            return bf.Deserialize(memStream) as T;
        }
    }
}
