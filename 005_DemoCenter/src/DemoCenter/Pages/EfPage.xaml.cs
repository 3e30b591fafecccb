/*
 * A page that runs a fixed LINQ query through the EF model and shows the rows and the time taken.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using DemoCenter.Entity;

namespace DemoCenter.Pages {
  public partial class EfPage : UserControl {

    DemoContext context;

    public EfPage(DemoContext context) {
      this.context = context;
      InitializeComponent();
      // Display text only; the query that actually runs is the compiled one in
      // ExecuteButton_Click.
      queryBox.Text =
@"from c in db.Customers
where c.Balance > 0
orderby c.DisplayName
select c";
    }

    private void ExecuteButton_Click(object sender, RoutedEventArgs e) {
      long execTime = UIUtils.InvokeAction(() => {
        // The context does not own the connection, so disposing db keeps the shared connection for
        // later runs.
        using (QuickBooksEntities db = new QuickBooksEntities(context.GetConnection())) {
          dataGrid.ItemsSource = (from c in db.Customers
                                  where c.Balance > 0
                                  orderby c.DisplayName
                                  select c).ToList();
        }
      });
      // Shown even after a failed run.
      execTimeBox.Text = execTime.ToString();
    }
  }
}
