using System.Windows.Controls;

namespace DemoCenter.Pages {
  public partial class HomePage : UserControl {
    /// <summary>
    /// Builds the XAML-declared controls; named elements cannot be used before this call.
    /// </summary>
    public HomePage() {
      InitializeComponent();
    }
  }
}
