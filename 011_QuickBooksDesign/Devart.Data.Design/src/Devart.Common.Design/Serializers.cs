using System;
using System.CodeDom;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data.Common;
using System.Reflection;

namespace Devart.Common.Design
{
	// Serializes a component of the provider as the serializer of its base class does (the properties that differ from their defaults).
	public abstract class DbComponentSerializer : CodeDomSerializer
	{
		protected abstract Type GetSerializedType();

		protected CodeDomSerializer GetBaseSerializer(IDesignerSerializationManager manager)
		{
			return (CodeDomSerializer)manager.GetSerializer(GetSerializedType().BaseType, typeof(CodeDomSerializer));
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			return GetBaseSerializer(manager).Serialize(manager, value);
		}

		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
		{
			return GetBaseSerializer(manager).Deserialize(manager, codeObject);
		}
	}

	public abstract class DbConnectionSerializer : DbComponentSerializer
	{
	}

	public abstract class DbDataAdapterSerializer : DbComponentSerializer
	{
	}

	// A component serializer that adds the statements of its child serializers, one per reference property.
	public abstract class ReferenceSerializer : DbComponentSerializer
	{
		protected readonly ArrayList serializers = new ArrayList();
		private bool initialized;

		protected virtual void Initialize()
		{
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			if (!initialized)
			{
				Initialize();
				initialized = true;
			}
			object code = base.Serialize(manager, value);
			CodeStatementCollection statements = code as CodeStatementCollection;
			if (statements != null)
			{
				CodeExpression target = SerializeToExpression(manager, value);
				foreach (ChildSerializer child in serializers)
					child.Serialize(manager, value, target, statements);
			}
			return code;
		}
	}

	// Sets a reference property to a connection that is no component of the designer: a new one with its connection string.
	public class ChildSerializer
	{
		private readonly PropertyInfo property;

		public ChildSerializer(PropertyInfo property)
		{
			this.property = property;
		}

		internal void Serialize(IDesignerSerializationManager manager, object component, CodeExpression target, CodeStatementCollection statements)
		{
			object value = property.GetValue(component, null);
			IComponent child = value as IComponent;
			if (value == null || target == null || child != null && child.Site != null)
				return;
			DbConnection connection = value as DbConnection;
			CodeExpression[] arguments = connection == null ? new CodeExpression[0] : new CodeExpression[] { new CodePrimitiveExpression(connection.ConnectionString) };
			statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(target, property.Name), new CodeObjectCreateExpression(value.GetType(), arguments)));
		}
	}
}
