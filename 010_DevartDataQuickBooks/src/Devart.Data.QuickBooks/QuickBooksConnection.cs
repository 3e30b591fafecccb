/*
 * Defines an ADO.NET-style connection class built on SqlShimConnection, plus an internal entity
 * describing recurring-transaction tables. The connection checks its license before handing off to
 * the base Open. Changing its connection string closes it first. Commands and the provider factory
 * come from the QuickBooks-specific singletons. The entity keeps line and schedule flags, deleted
 * and locked state, and name-suffix helpers that strip the recurring suffix to recover the base
 * table name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Data.Common;
using System.Drawing.Design;
using System.Drawing;
using System.Web;
using Devart.Common;
using Devart.Connectivity;
using Devart.Data.SqlShim;
using Devart.Data.QuickBooks;
#pragma warning disable 1591
namespace Devart.Data.QuickBooks
{
	#region QuickBooksConnection
	[
	TypeConverter("Devart.Common.Design.ParentTypeConverter, Devart.Data.Design"),
	DesignerSerializer("Devart.Data.QuickBooks.Design.QuickBooksConnectionSerializer, Devart.Data.QuickBooks.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design"),
	LocalizedDescription("QuickBooksConnection_Description"),
	ToolboxBitmap(typeof(QuickBooksConnection), "Images.QuickBooksConnection.bmp"),
	LicenseProvider(typeof(DevartLicenseProvider)),
	ToolboxItem(true),
	Designer("Devart.Data.QuickBooks.Design.QuickBooksConnectionDesigner, Devart.Data.QuickBooks.Design"),
	DesignTimeVisible(true)
	]
	public class QuickBooksConnection : SqlShimConnection, IDbConnection, IDisposable, ICloneable
	{
		/// <summary>
		/// Runs once, before the type is first used, so provider setup is finished before any
		/// instance exists.
		/// </summary>
		static QuickBooksConnection()
		{
			ProviderInitializer.Initialize();
		}

		public QuickBooksConnection()
			: base(QuickBooksProvider.Instance)
		{
			// Only at design time is the license checked here, and the returned value is not used;
			// at run time the check happens in Open.
			if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
			{
				System.ComponentModel.LicenseManager.IsValid(typeof(QuickBooksConnection));
			}
		}

		public QuickBooksConnection(string connectionString)
			: this()
		{
			ConnectionString = connectionString;
		}

		/// <summary>
		/// Used by Clone to build a new instance from an existing connection.
		/// </summary>
		internal QuickBooksConnection(QuickBooksConnection src)
			: base(src)
		{
		}

		[
		LocalizedDescription("DbConnectionString_ConnectionString"),
		Editor("Devart.Data.QuickBooks.Design.QuickBooksConnectionStringEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing"),
		Category("Data"),
		DefaultValue(""),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public new string ConnectionString
		{
			get
			{
				return base.ConnectionString;
			}
			set
			{
				// Assigning the same string does nothing, so an open connection stays open. Any
				// different value closes the connection before storing the string, so a new string
				// never applies to a live session.
				if (ConnectionString != value)
				{
					Close();
					base.ConnectionString = value;
				}
			}
		}

		public override void Open()
		{
			// Calling Open on an open connection returns at once, without any license lookup.
			if (State != ConnectionState.Open)
			{
				// A null license makes Open throw a QuickBooksException whose message is formatted
				// with the product name.
				License L = DevartLicenseProvider.GetInstance().GetLicense(System.ComponentModel.LicenseManager.CurrentContext, typeof(QuickBooksConnection), this, false);
				if (L == null)
				{
					throw new QuickBooksException(string.Format(CryptoHelper.DecryptString(new byte[]{236, 234, 44, 83, 224, 143, 74, 233, 194, 156, 230, 139, 26, 193, 161, 119, 0, 184, 241, 45, 195, 128, 98, 19, 94, 4, 253, 121, 37, 224, 78, 162, 80, 30, 133, 72, 136, 96, 118, 250, 216, 106, 33, 86, 98, 6, 157, 224, 249, 58, 105, 186, 23, 113, 239, 79, 55, 192, 88, 62, 205, 182, 28, 190, 36, 80, 50, 160, 23, 180, 206, 19, 149, 20, 168, 154, 26, 101, 45, 134, 134, 54, 87, 162, 243, 92, 124, 247, 88, 132, 45, 33, 188, 32, 225, 67, 131, 165, 60, 202, 0, 9, 182, 248, 41, 190, 129, 225, 217, 246, 244, 90, 82, 89, 194, 240, 197, 245, 108, 219}), "dotConnect for QuickBooks"));
				}

				RuntimeLicense runtimeLicense = L as RuntimeLicense;
				// A runtime license with a generated key also throws, using that key as the
				// message, before the base Open is reached.
				if (runtimeLicense != null && runtimeLicense.GetGeneratedKey() != null)
				{
					throw new QuickBooksException(runtimeLicense.GetGeneratedKey());
				}

				if (L != null)
				{
					// The license object is disposed before the connection is actually opened.
					L.Dispose();
					L = null;
				}
				base.Open();
			}
		}

		public QuickBooksConnection Clone()
		{
			return new QuickBooksConnection(this);
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		new public QuickBooksCommand CreateCommand()
		{
			// The cast only succeeds if the provider factory creates a QuickBooksCommand.
			return (QuickBooksCommand)base.CreateDbCommand();
		}

		protected override DbProviderFactory DbProviderFactory
		{
			get
			{
				return QuickBooksProviderFactory.Instance;
			}
		}
	}
	#endregion
}
namespace Devart.Data.QuickBooks
{
	#region RecurringTransaction
	/// <summary>
	/// Holds per-table flags and schedule text for a table entity. Deleted and locked state can be
	/// read publicly but only set internally.
	/// </summary>
	internal sealed class RecurringTransactionTable : EntityBase
	{
		/// <summary>
		/// IsRecurring and GetBaseName use a literal with the same value, not this constant.
		/// </summary>
		public const string RecurringSuffix = "RecurringTransaction";

		#region Constructor
		internal RecurringTransactionTable(ConnectivityContext context)
			: base(context)
		{
		}
		#endregion
		#region Properties
		private bool _itemsLine;
		public bool ItemsLine
		{
			get
			{
				return _itemsLine;
			}
			set
			{
				_itemsLine = value;
			}
		}

		private bool _itemsGroupLine;
		public bool ItemsGroupLine
		{
			get
			{
				return _itemsGroupLine;
			}
			set
			{
				_itemsGroupLine = value;
			}
		}

		private string _schedulePattern;
		public string SchedulePattern
		{
			get
			{
				return _schedulePattern;
			}
			set
			{
				_schedulePattern = value;
			}
		}

		private string _scheduleDetails;
		public string ScheduleDetails
		{
			get
			{
				return _scheduleDetails;
			}
			set
			{
				_scheduleDetails = value;
			}
		}

		private bool _isDeleted;
		public bool IsDeleted()
		{
			return _isDeleted;
		}

		internal void SetDeleted(bool value)
		{
			_isDeleted = value;
		}

		private bool _isLocked;
		public bool IsLocked()
		{
			return _isLocked;
		}

		internal void SetLocked(bool value)
		{
			_isLocked = value;
		}
		#endregion
		#region ObjectHelpers
		internal bool IsRecurring()
		{
			// Uses the default String.EndsWith comparison on Name.
			return Name.EndsWith("RecurringTransaction");
		}

		internal string GetBaseName()
		{
			if (!IsRecurring())
				return Name;

			// Example: "InvoiceRecurringTransaction" is 27 characters and the suffix is 20, so
			// Substring(0, 7) gives "Invoice". A name equal to the suffix gives an empty string.
			return Name.Substring(0, Name.Length - "RecurringTransaction".Length);
		}
		#endregion

		#region SchemaReader
		protected override IEnumValueSource CreateSchemaReader()
		{
			// Each call returns a new FieldDescriptor as the schema reader.
			return new FieldDescriptor();
		}
		#endregion
	}
	#endregion
}
