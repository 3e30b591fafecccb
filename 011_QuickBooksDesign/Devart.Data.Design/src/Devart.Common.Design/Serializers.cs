/*
 * CodeDOM serializers for components. DbComponentSerializer passes both directions to the
 * serializer the manager returns for the base class of GetSerializedType. DbDataAdapterSerializer
 * takes that output, drops the statements that assign the four command properties, and writes each
 * non-null command itself. A sited command is written as a reference; any other command becomes a
 * new object with its text, type, connection and parameters. ReferenceSerializer runs its
 * ChildSerializer list after the base statements. Each child writes a new object for an unsited
 * property value and passes the connection string when the value is a DbConnection.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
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
			// Asks for the base class rather than the serialized type itself, so the manager does
			// not hand back this same serializer. A null result makes the calls below throw.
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

	// Serializes an adapter with its four commands, which are no components of the designer: each is created and set up in code.
	public abstract class DbDataAdapterSerializer : DbComponentSerializer
	{
		/// <summary>
		/// The order here is the order in which the commands are written out.
		/// </summary>
		private static readonly string[] commands = { "SelectCommand", "InsertCommand", "UpdateCommand", "DeleteCommand" };

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			object code = base.Serialize(manager, value);
			CodeStatementCollection statements = code as CodeStatementCollection;
			// Every added statement targets the adapter's own expression; without it, or without a
			// statement collection, the base output is returned untouched.
			CodeExpression adapter = SerializeToExpression(manager, value);
			if (statements == null || adapter == null)
				return code;
			// Walks backwards so that RemoveAt doesn't shift statements that are still to be
			// checked.
			for (int i = statements.Count - 1; i >= 0; i--)
			{
				CodeAssignStatement assign = statements[i] as CodeAssignStatement;
				CodePropertyReferenceExpression property = assign == null ? null : assign.Left as CodePropertyReferenceExpression;
				// Matches by property name only, whatever object appears on the left.
				if (property != null && Array.IndexOf(commands, property.PropertyName) >= 0)
					statements.RemoveAt(i);
			}
			foreach (string name in commands)
			{
				// Each of the four names must be a property of the adapter, or the lookup yields
				// null and GetValue throws.
				IDbCommand command = (IDbCommand)TypeDescriptor.GetProperties(value)[name].GetValue(value);
				if (command != null)
					SerializeCommand(manager, new CodePropertyReferenceExpression(adapter, name), command, statements);
			}
			return code;
		}

		private void SerializeCommand(IDesignerSerializationManager manager, CodeExpression target, IDbCommand command, CodeStatementCollection statements)
		{
			// A sited command gets the manager's expression for it instead of being recreated
			// inline.
			IComponent sited = command as IComponent;
			if (sited != null && sited.Site != null)
			{
				statements.Add(new CodeAssignStatement(target, SerializeToExpression(manager, command)));
				return;
			}
			// Example output: adapter.SelectCommand = new T(); adapter.SelectCommand.CommandText =
			// "..."; every later statement reaches the command through the adapter property.
			statements.Add(new CodeAssignStatement(target, new CodeObjectCreateExpression(command.GetType())));
			statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(target, "CommandText"), new CodePrimitiveExpression(command.CommandText)));
			// Text is left out; any other command type is written.
			if (command.CommandType != CommandType.Text)
				statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(target, "CommandType"), Enum(command.CommandType)));
			if (command.Connection != null)
			{
				CodeExpression connection = SerializeToExpression(manager, command.Connection);
				// If the manager has no expression for the connection, the Connection assignment
				// is skipped.
				if (connection != null)
					statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(target, "Connection"), connection));
			}
			CodeExpression parameters = new CodePropertyReferenceExpression(target, "Parameters");
			foreach (IDbDataParameter parameter in command.Parameters)
			{
				// Each parameter is added through a (name, DbType) constructor, which its type
				// must have for the generated code to compile. The follow-up statements then find
				// the parameter by name through the indexer.
				statements.Add(new CodeMethodInvokeExpression(parameters, "Add", new CodeObjectCreateExpression(parameter.GetType(), new CodePrimitiveExpression(parameter.ParameterName), Enum(parameter.DbType))));
				CodeExpression item = new CodeIndexerExpression(parameters, new CodePrimitiveExpression(parameter.ParameterName));
				// Only values that differ from Input, 0, empty and Current are written.
				if (parameter.Direction != ParameterDirection.Input)
					statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(item, "Direction"), Enum(parameter.Direction)));
				if (parameter.Size != 0)
					statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(item, "Size"), new CodePrimitiveExpression(parameter.Size)));
				if (!string.IsNullOrEmpty(parameter.SourceColumn))
					statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(item, "SourceColumn"), new CodePrimitiveExpression(parameter.SourceColumn)));
				if (parameter.SourceVersion != DataRowVersion.Current)
					statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(item, "SourceVersion"), Enum(parameter.SourceVersion)));
			}
		}

		private static CodeExpression Enum(object value)
		{
			// Example: ParameterDirection.Output becomes a reference to the field Output of the
			// type ParameterDirection.
			return new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(value.GetType()), value.ToString());
		}
	}

	// A component serializer that adds the statements of its child serializers, one per reference property.
	public abstract class ReferenceSerializer : DbComponentSerializer
	{
		/// <summary>
		/// Filled by Initialize, which the initialized flag limits to the first Serialize call.
		/// </summary>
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
				// When the component has no expression, each child gets a null target and adds
				// nothing.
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
			// Nothing is written for a null value or a sited component.
			if (value == null || target == null || child != null && child.Site != null)
				return;
			DbConnection connection = value as DbConnection;
			// A connection is written as new T(connectionString); any other value uses a
			// parameterless constructor, which its type must have.
			CodeExpression[] arguments = connection == null ? new CodeExpression[0] : new CodeExpression[] { new CodePrimitiveExpression(connection.ConnectionString) };
			statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(target, property.Name), new CodeObjectCreateExpression(value.GetType(), arguments)));
		}
	}
}
