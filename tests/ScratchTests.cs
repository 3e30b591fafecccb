using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
namespace QuickBooks.Tests
{
	public class ScratchTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn; private readonly ITestOutputHelper o;
		public ScratchTests(StandIn s, ITestOutputHelper o) { standIn = s; this.o = o; }
		[Fact]
		public void Dump()
		{
			foreach (var r in standIn.Query("SELECT TABLE_NAME, COLUMN_NAME, DATA_TYPE, IS_NULLABLE, ALLOWED_OPERATIONS, IS_COMPUTED, CHARACTER_MAXIMUM_LENGTH FROM SYS_COLUMNS WHERE TABLE_NAME IN ('Customer','Invoice','InvoiceLineItem')"))
				o.WriteLine(string.Join(" | ", r));
			foreach (var r in standIn.Query("SELECT * FROM SYS_REFERENTIAL_CONSTRAINTS"))
				o.WriteLine(string.Join(" | ", r));
			foreach (var r in standIn.Query("SELECT * FROM SYS_TABLES WHERE TABLE_NAME IN ('Customer','Invoice','InvoiceLineItem')"))
				o.WriteLine(string.Join(" | ", r));
		}
	}
}
