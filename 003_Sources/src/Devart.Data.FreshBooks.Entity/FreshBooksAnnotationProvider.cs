/*
 * Answers each relational annotation lookup (model, entity type, property, key, index, foreign
 * key) by forwarding it to the matching FreshBooks() extension. Relational names and settings for
 * that object therefore come from what that extension returns.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore;

namespace Devart.Data.FreshBooks.Entity
{
	public class FreshBooksAnnotationProvider : IRelationalAnnotationProvider 
	{
		public IRelationalModelAnnotations For(IModel model) 
		{
			return model.FreshBooks();
		}

		public IRelationalEntityTypeAnnotations For(IEntityType entityType) 
		{
			return entityType.FreshBooks();
		}

		public IRelationalPropertyAnnotations For(IProperty property) 
		{
			return property.FreshBooks();
		}

		public IRelationalKeyAnnotations For(IKey key) 
		{
			return key.FreshBooks();
		}

		public IRelationalIndexAnnotations For(IIndex index)
		{
			return index.FreshBooks();
		}

		public IRelationalForeignKeyAnnotations For(IForeignKey foreignKey)
		{
			return foreignKey.FreshBooks();
		}
	}
}
