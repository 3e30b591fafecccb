// Stand-in for Visual Studio's DDEX API (not the real assembly): data source information, the object and view support
// that a provider describes in XML resources, object enumeration and identifier handling.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Microsoft.VisualStudio.Data
{
	public abstract class DataSourceInformation
	{
		public const string DataSourceProduct = "DataSourceProduct";
		public const string DataSourceVersion = "DataSourceVersion";
		public const string IdentifierOpenQuote = "IdentifierOpenQuote";
		public const string IdentifierCloseQuote = "IdentifierCloseQuote";
		public const string IdentifierPartsCaseSensitive = "IdentifierPartsCaseSensitive";
		public const string CatalogSupported = "CatalogSupported";
		public const string SchemaSupported = "SchemaSupported";
		public const string ParameterPrefix = "ParameterPrefix";
		public const string SupportsAnsi92Sql = "SupportsAnsi92Sql";

		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		protected DataSourceInformation(DataConnection connection)
		{
			Connection = connection;
		}

		protected DataConnection Connection { get; private set; }

		public object this[string propertyName]
		{
			get
			{
				object value;
				if (!values.TryGetValue(propertyName, out value))
					values[propertyName] = value = RetrieveValue(propertyName);
				return value;
			}
		}

		protected void AddProperty(string propertyName, object value)
		{
			values[propertyName] = value;
		}

		protected virtual object RetrieveValue(string propertyName)
		{
			return null;
		}
	}

	// Reads a provider's XML resource, as the host does for the object and the view support.
	public abstract class DataSupportDocument
	{
		protected DataSupportDocument(string resourceName, Assembly assembly)
		{
			Stream stream = assembly.GetManifestResourceStream(resourceName);
			if (stream == null)
				throw new ArgumentException("The resource '" + resourceName + "' is not in " + assembly.GetName().Name + ".");
			Document = new XmlDocument();
			using (stream)
				Document.Load(stream);
		}

		public XmlDocument Document { get; private set; }
	}

	public class DataViewSupport : DataSupportDocument
	{
		public DataViewSupport(string resourceName, Assembly assembly) :
			base(resourceName, assembly)
		{
		}
	}

	public class DataObjectSupport : DataSupportDocument
	{
		public DataObjectSupport(string resourceName, Assembly assembly) :
			base(resourceName, assembly)
		{
		}

		// The Enumerate action of a type: its handler (an enumerator type) and its parameters.
		public object[] GetEnumerateAction(string typeName, out string handler)
		{
			XmlElement action = null;
			foreach (XmlElement type in Document.DocumentElement.GetElementsByTagName("Type"))
				if (type.GetAttribute("name") == typeName)
					foreach (XmlElement a in type.GetElementsByTagName("Action"))
						if (a.GetAttribute("name") == "Enumerate")
							action = a;
			if (action == null)
				throw new ArgumentException("The object type '" + typeName + "' is not enumerable.");
			handler = action.GetAttribute("handler");
			List<object> parameters = new List<object>();
			foreach (XmlElement p in action.GetElementsByTagName("Parameter"))
				parameters.Add(p.GetAttribute("value"));
			return parameters.ToArray();
		}
	}

	public abstract class DataObjectEnumerator
	{
		protected DataObjectEnumerator(DataConnection connection)
		{
			Connection = connection;
		}

		protected DataConnection Connection { get; private set; }

		public abstract IDataReader EnumerateObjects(string typeName, object[] items, object[] restrictions, string sort, object[] parameters);
	}

	public abstract class DataObjectIdentifierResolver
	{
		public abstract object[] ExpandIdentifier(string typeName, object[] partialIdentifier);

		public abstract object[] ContractIdentifier(string typeName, object[] fullIdentifier);
	}

	public abstract class DataObjectIdentifierConverter
	{
		public abstract string ConvertToString(string typeName, object[] identifier);

		public abstract object[] ConvertToArray(string typeName, string identifier);
	}
}
