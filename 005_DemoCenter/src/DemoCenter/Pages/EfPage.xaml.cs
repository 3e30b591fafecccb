using System.Windows;
using System.Windows.Controls;

namespace DemoCenter.Pages {
  public partial class EfPage : UserControl {

    DemoContext context;

    public EfPage(DemoContext context) {
      this.context = context;
      InitializeComponent();
    }

    private void ExecuteButton_Click(object sender, RoutedEventArgs e) {
    }
  }
}
