/*
 * Connection editor whose helper service is a new QuickBooksConnectionHelperService, built from
 * the editor's service provider and project on each access.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using Devart;
using Devart.Data;
using Devart.Common;
using Devart.Common.Design;
using EnvDTE;

namespace Devart.Data.QuickBooks.Design
{
  public class QuickBooksConnectionEditor : DbConnectionEditor
  {
    public override ConnectionHelperService ConnectionHelperService { get { return new QuickBooksConnectionHelperService(serviceProvider, Project); } }
  }
}
