/*
 * Gives the shared connection helper the connection type, a factory for new connections and an
 * edit step that opens the connect dialog.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Devart.Common.Design;
using EnvDTE;

namespace Devart.Data.QuickBooks.Design
{
	public class QuickBooksConnectionHelperService : ConnectionHelperService
	{
		public QuickBooksConnectionHelperService(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		public QuickBooksConnectionHelperService(IServiceProvider serviceProvider, Project project)
			: base(serviceProvider, project)
		{
		}

		public override Type ConnectionType
		{
			get { return typeof(QuickBooksConnection); }
		}

		public override DbConnection CreateConnection()
		{
			return new QuickBooksConnection();
		}

		public override bool EditConnection(DbConnection connection)
		{
			// Expects the connection it was given to be the provider's own; the dialog has no
			// owner window.
			using (QuickBooksConnectForm form = new QuickBooksConnectForm((QuickBooksConnection)connection))
				return form.ShowDialog() == DialogResult.OK;
		}
	}
}
