using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Xml.Resolvers;
using System.Xml.Schema;

namespace DralaLin.Xml
{
    /// <summary>
    /// This utulity class represents an instance that can be used to
    /// validate a document and capture the errors and warnings that
    /// the validation procdess generates.
    /// </summary>
    public class BrokenValidationUtility : IXmlDocumentValidator
    {
        private XmlTextReader xmlReader;

        /// <summary>
        /// Init a validation utility instance
        /// </summary>
        public BrokenValidationUtility()
        {
            errors = new StringCollection();
            warns = new StringCollection();
        }

        /// <summary>
        /// Internal property of errors
        /// </summary>
        public StringCollection Errors
        {
            get
            {
                return errors;
            }
        }

        /// <summary>
        /// Internal property of warnings
        /// </summary>
        public StringCollection Warnings
        {
            get
            {
                return warns;
            }
        }

        private StringCollection errors; private StringCollection warns; private int intValidErrors = 0;

        /// <summary>
        /// This method is used to validate an XmlDocument using a specified XML XSD/Schema Document
        /// </summary>
        /// <param name="xml">An XML formated string to load as the source document for validations</param>
        /// <param name="xsd">An XML XSD/Schema formatted string to be tested against the source document</param>
        /// <returns>bool result of valid</returns>
        public bool Validate(string xml, string xsd)
        {
            errors = new StringCollection(); warns = new StringCollection(); intValidErrors = 0; XmlParserContext xmlParserContext; XmlSchemaCollection xmlSchemaCollection; XmlSchema xmlSchema; TextReader textReader; xmlParserContext = new XmlParserContext(null, new XmlNamespaceManager(new NameTable()), null, XmlSpace.None); xmlReader = new XmlTextReader(xml, XmlNodeType.Element, xmlParserContext); xmlReader.XmlResolver = null; XmlValidatingReader xmlValidatingReader = new XmlValidatingReader(xmlReader); xmlValidatingReader.XmlResolver = new XmlPreloadedResolver(XmlKnownDtds.None); xmlValidatingReader.ValidationType = ValidationType.Schema; xmlSchemaCollection = new XmlSchemaCollection(); textReader = new StringReader(xsd); xmlSchema = XmlSchema.Read(textReader, new ValidationEventHandler(SchemaError)); xmlSchemaCollection.Add(xmlSchema); xmlValidatingReader.Schemas.Add(xmlSchemaCollection); xmlValidatingReader.ValidationEventHandler += new ValidationEventHandler(ValidationError); try { while (xmlValidatingReader.Read()) { } if (intValidErrors > 0) { errors.Add("Validated with " + intValidErrors + " error(s) found"); } } catch (Exception ex) { errors.Add(ex.Message); } finally { xmlReader.Close(); }

            return errors.Count == 0; // return true in case there are no errors
        }

        // this validation event subscriber is for the XmlValidatingReader that works with the Schema
        private void ValidationError(object sender, ValidationEventArgs args) { if (args.Severity == XmlSeverityType.Error) intValidErrors++;

            if (xmlReader.LineNumber > 0)
            {
                switch (args.Severity)
                {
                    case XmlSeverityType.Error:
                        errors.Add(args.Message);
                        break;
                    default:
                        warns.Add(args.Message);
                        break;
                }
            }
        }

        // this validation event subscriber is for the XmlSchema that is being evaluated
        private void SchemaError(object sender, ValidationEventArgs args) { if (args.Severity == XmlSeverityType.Error) intValidErrors++;

            if (xmlReader.LineNumber > 0)
            {
                switch (args.Severity)
                {
                    case XmlSeverityType.Error:
                        errors.Add(args.Message);
                        break;
                    default:
                        warns.Add(args.Message);
                        break;
                }
            }
        }
    }
}
