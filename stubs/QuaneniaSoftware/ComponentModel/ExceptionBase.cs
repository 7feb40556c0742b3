// Stand-in for the maker's framework types QuaneniaSoftware.ComponentModel.ExceptionBase, ExpandableNullableObjectConverter and
// GenericExpandableNullableObjectConverter, not in the tree; written from their callers in 001.
using System;
using System.ComponentModel;

namespace QuaneniaSoftware.ComponentModel
{
	/// <summary>
	/// Base of the exceptions of the components.
	/// </summary>
	public class ExceptionBase : Exception
	{
		public ExceptionBase()
		{
		}

		public ExceptionBase(string message) : base(message)
		{
		}

		public ExceptionBase(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Shows an object property as expandable in a property grid.
	/// </summary>
	public class ExpandableNullableObjectConverter : ExpandableObjectConverter
	{
	}

	/// <summary>
	/// Shows an object property as expandable in a property grid.
	/// </summary>
	public class GenericExpandableNullableObjectConverter : ExpandableObjectConverter
	{
	}
}
