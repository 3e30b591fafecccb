using System.Windows;

namespace DemoCenter {
  public partial class App : Application {
  }
}
