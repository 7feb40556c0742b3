using System.Collections.Specialized;

namespace DralaLin.Xml
{
    /// <summary>
    /// This interface allows all validaters to be used with the same kind of implementation protocols
    /// </summary>
    public interface IXmlDocumentValidator
    {
        /// <summary>
        /// Internal property of errors
        /// </summary>
        StringCollection Errors
        {
            get;
        }

        /// <summary>
        /// Internal property of warnings
        /// </summary>
        StringCollection Warnings
        {
            get;
        }

        /// <summary>
        /// Signature of implementers Validation clutch
        /// </summary>
        /// <param name="xml">XML Document being validated</param>
        /// <param name="xsd">XML XSD Document for validation</param>
        /// <returns></returns>
        bool Validate(string xml, string xsd);
    }
}
