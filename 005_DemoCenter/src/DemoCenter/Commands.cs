/*
 * Declares the routed commands that the Demo Center's window and pages bind to; each has display
 * text, a name and Commands as its owner type.
 */
using System.Windows.Input;

namespace DemoCenter {
  /// <summary>
  /// Static readonly fields, so bindings and handlers all refer to the same command objects.
  /// </summary>
  public static class Commands {
    public static readonly RoutedUICommand ShowConnectionPage = new RoutedUICommand("Connection", "ShowConnectionPage", typeof(Commands));
    public static readonly RoutedUICommand ShowHomePage = new RoutedUICommand("Features", "ShowHomePage", typeof(Commands));
    public static readonly RoutedUICommand ShowSqlPage = new RoutedUICommand("SQL-92 Support", "ShowSqlPage", typeof(Commands));
    public static readonly RoutedUICommand ShowEfPage = new RoutedUICommand("Entity Framework Support", "ShowEfPage", typeof(Commands));
    public static readonly RoutedUICommand HomePage = new RoutedUICommand("Home Page", "HomePage", typeof(Commands));
    public static readonly RoutedUICommand SupportPage = new RoutedUICommand("Support", "SupportPage", typeof(Commands));
    public static readonly RoutedUICommand ShowHelp = new RoutedUICommand("Help", "ShowHelp", typeof(Commands));
    public static readonly RoutedUICommand ExecuteSQL = new RoutedUICommand("Execute", "ExecuteSQL", typeof(Commands));
  }
}
