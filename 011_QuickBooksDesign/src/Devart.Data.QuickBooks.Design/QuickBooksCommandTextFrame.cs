/*
 * Command-text frame for QuickBooks commands: the constructor drops the stored-procedure command
 * type, hides the "all" checkbox and widens the object list into its space. Table names for the
 * frame come from the connection's "Tables" schema. Dotted names are quoted one segment at a time.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using Devart.Common;
using Devart.Common.Design;
using Devart.Common.Design.VS;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using EnvDTE;

namespace Devart.Data.QuickBooks.Design
{
  internal class QuickBooksCommandTextFrame: CommandTextFrame
  {
    private System.ComponentModel.IContainer components = null;

    public QuickBooksCommandTextFrame()
    {
      InitializeComponent();
      // Stored procedures are removed, so only the remaining command types can be chosen.
      cbCommandType.Items.Remove(CommandType.StoredProcedure);
      chkAll.Visible = false;
      // Widens cbDBObject to cover the hidden chkAll and the gap between them, less one pixel. For
      // example, with cbDBObject at Left 10, Width 100 and chkAll at Left 115, Width 50, the gap
      // is 5 and the width grows by 54 to 154.
      cbDBObject.Width += chkAll.Width + (chkAll.Left - cbDBObject.Left - cbDBObject.Width) - 1;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }

    /// <summary>
    /// Opens the connection and adds the "Name" value of every row in its "Tables" schema to
    /// tables; a null connection leaves the list unchanged.
    /// </summary>
    protected override void GetInternalTables(IDbConnection connection, IList tables, bool schemaOnly)
    {
      if (connection == null)
        return;

      connection.Open();

      DbConnection conn = (DbConnection)connection;
      if (conn != null)
      {
        using (DataTable schema = conn.GetSchema("Tables", null))
        {
          foreach (DataRow table in schema.Rows) 
          {
            string tableName = (string) table["Name"];
            tables.Add(tableName);
          }
        }
      }
    }

    /// <summary>
    /// Splits on '.', passes each segment through SqlShimUtils.QuoteIfNeed and rejoins with '.'.
    /// For example, "a.b c" is handled as "a" and "b c" separately, so only segments that need it
    /// get quoted. Empty input is returned unchanged.
    /// </summary>
    protected override string QuoteAnyway(string message) {
      if (Utils.IsEmpty(message))
        return message;

      StringBuilder result = new StringBuilder();

      string[] parts = message.Split(new char[] { '.' });
      for (int i = 0; i < parts.Length; i++) {
        if (i > 0)
          result.Append(".");
        result.Append(SqlShimUtils.QuoteIfNeed(parts[i]));
      }

      return result.ToString();
    }

    /// <summary>
    /// Returns a new helper service, built with a null argument, on every access.
    /// </summary>
    protected override ConnectionHelperService ConnectionHelperService { get { return new QuickBooksConnectionHelperService(null); } }
  }
}
