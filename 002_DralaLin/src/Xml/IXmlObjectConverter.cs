using System.Collections.Specialized;
using System.IO;
using System.Xml;

namespace DralaLin.Xml
{
    /// <summary>
    /// Class Interface to be subscribed in all converters
    /// </summary>
    public interface IXmlObjectConverter
    {
        /// <summary>
        /// Internal property returns a collection of errors that occured during encoding or decoding of methods
        /// </summary>
        StringCollection Errors
        {
            get;
        }

        /// <summary>
        /// Impelmenter are to provide a serialization map
        /// </summary>
        /// <param name="o">Object to encode</param>
        /// <returns>XmlDocument containing the object</returns>
        XmlDocument Serialize(object o);

        /// <summary>
        /// Implementer are to provide a deserialization map
        /// </summary>
        /// <param name="doc">XmlDocument objet that should contain a serialized form of the object.</param>
        /// <returns>object type typed decoded from the document convention</returns>
        object Deserialize(XmlDocument doc);

        /// <summary>
        /// Implementer are to provide a deserialization map
        /// </summary>
        /// <param name="xml">String that represents a serialized form of the object.</param>
        /// <returns>object type typed decoded from the string convention</returns>
        object Deserialize(string xml);

        /// <summary>
        /// Implementer are to provide a deserialization map
        /// </summary>
        /// <param name="reader">TextReader for processing the XML</param>
        /// <returns>object type typed decoded from the string convention</returns>
        object Deserialize(TextReader reader);

    }
}
