using System;
using System.ComponentModel;

namespace Devart.Common.Design
{
	// Shows a component-typed property as the name of a component of that type in the container (or none), expandable to its properties.
	public class ParentTypeConverter : ReferenceConverter
	{
		public ParentTypeConverter(Type type)
			: base(type)
		{
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return TypeDescriptor.GetProperties(value, attributes);
		}
	}
}
