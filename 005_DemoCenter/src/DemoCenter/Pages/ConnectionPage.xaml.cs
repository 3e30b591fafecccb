/*
 * A page for editing the shared connection string and testing it.
 */
using System.Windows;
using System.Windows.Controls;

using Devart.Data.QuickBooks;

namespace DemoCenter.Pages {
  public partial class ConnectionPage : UserControl {

    DemoContext context;

    public ConnectionPage(DemoContext context) {
      this.context = context;
      InitializeComponent();
      connectionStringBox.Text = context.ConnectionString;
    }

    private void ConnectionStringBox_TextChanged(object sender, TextChangedEventArgs e) {
      // Each keystroke replaces the context's string, which drops its cached connection.
      context.ConnectionString = connectionStringBox.Text;
    }

    private void TestButton_Click(object sender, RoutedEventArgs e) {
      UIUtils.InvokeAction(() => {
        // The test uses its own connection, disposed right away, so the shared connection is
        // untouched; errors are shown by InvokeAction.
        using (QuickBooksConnection connection = new QuickBooksConnection(context.ConnectionString))
          connection.Open();
        UIUtils.ShowInfo("Connection succeeded.");
      });
    }
  }
}
