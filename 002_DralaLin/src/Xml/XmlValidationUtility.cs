/*
 * Checks an XML string against an XSD string. Error messages go to Errors and warnings to
 * Warnings, and Validate returns true only when Errors is empty.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Resolvers;
using System.Collections.Specialized;

namespace DralaLin.Xml
{
	public class XmlValidationUtility:IXmlDocumentValidator
	{
		private StringCollection errors = null;
		private StringCollection warns = null;
		
		public XmlValidationUtility()
		{
			this.errors = new StringCollection();
			this.warns = new StringCollection();
		}

		public StringCollection Errors
		{
			get{ return errors; }
		}

		public StringCollection Warnings
		{
			get{ return warns; }
		}
		
		public bool Validate(string xml, string xsd)
		{
			bool valid = true;
			XmlTextReader xtr;
            XmlValidatingReader vr;
            xtr = new XmlTextReader(new StringReader(xml));
            // A resolver holding nothing: external references in the XML are not fetched while
            // reading (Mono's validating reader would drop the schemas under a null resolver).
            xtr.XmlResolver = new XmlPreloadedResolver(XmlKnownDtds.None);
            vr = new XmlValidatingReader(xtr);
            vr.ValidationEventHandler += new ValidationEventHandler(MessageHandler);
            // Messages from reading the schema go to the same handler as messages about the
            // document.
            XmlSchema sch = XmlSchema.Read(new StringReader(xsd),new ValidationEventHandler(MessageHandler));
            vr.Schemas.Add(sch);
            vr.ValidationType = ValidationType.Schema;
            try
            {
                while(vr.Read());
            }
            catch(Exception ex)
            {errors.Add(ex.Message); }
			// Errors and Warnings are not cleared here, so they gather across calls, and an error
			// from an earlier call also makes this one return false.
			if(errors.Count > 0)valid=false;
			return valid;
		}
		
		//This handler will be called for each error and warning encountered on validation
		private void MessageHandler(object sender, ValidationEventArgs args)
        {
	        if(args.Severity == XmlSeverityType.Error) errors.Add(args.Message);
             else warns.Add(args.Message);
        }		 
	}
}
