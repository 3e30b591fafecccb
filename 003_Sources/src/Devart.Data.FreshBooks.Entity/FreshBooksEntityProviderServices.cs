/*
 * Completes the cloud provider services for FreshBooks by giving the invariant name and the
 * services the base class does not override: type mapper, annotation provider and connection.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Query.ExpressionTranslators;
using Microsoft.EntityFrameworkCore.Query.ExpressionTranslators.Internal;
using Microsoft.EntityFrameworkCore.Query.Sql.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.Update.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Devart.Common.Entity;
using Devart.Common.Entity.Migrations;

namespace Devart.Data.FreshBooks.Entity
{
	public sealed class FreshBooksEntityProviderServices : CloudEntityProviderServices
	{
		public FreshBooksEntityProviderServices(IServiceProvider services)
			: base(services)
		{}
		/// <summary>
		/// Fixed provider identifier string returned unchanged on every call.
		/// </summary>
		public override string InvariantName
		{
			get { return "EntityFramework.Devart.FreshBooks"; }
		}
		/// <summary>
		/// The type mapper and connection reuse the shared Cloud types. Only the annotation
		/// provider is FreshBooks-specific.
		/// </summary>
		public override IRelationalTypeMapper TypeMapper
		{
			get { return GetService<CloudTypeMapper>(); }
		}

		public override IRelationalAnnotationProvider AnnotationProvider
		{
			get { return GetService<FreshBooksAnnotationProvider>(); }
		}

		public override IRelationalConnection RelationalConnection
		{
			get { return GetService<CloudRelationalConnection>(); }
		}
	}
}
