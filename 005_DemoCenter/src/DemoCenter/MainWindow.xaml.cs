/*
 * Loads saved state into one DemoContext, builds each page once and swaps them into pagesHost when
 * routed commands arrive. Each swap goes through ShowPage, which also updates the nav bar's title
 * and visibility flags. The connection, SQL and EF pages share the same context, and its state is
 * saved again when the window closes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DemoCenter.Controls;
using DemoCenter.Pages;

namespace DemoCenter {
  public partial class MainWindow : Window {

    DemoContext context;
    ConnectionPage connPage;
    HomePage homePage;
    SqlPage sqlPage;
    EfPage efPage;

    public MainWindow() {
      context = new DemoContext();
      // State is loaded before the pages are created, so every page constructor receives the
      // restored context.
      context.LoadState();
      InitializeComponent();

      connPage = new ConnectionPage(context);
      homePage = new HomePage();
      sqlPage = new SqlPage(context);
      efPage = new EfPage(context);

      // The window opens on the connection page; the nav bar flags stay at their defaults until
      // ShowPage first runs.
      pagesHost.Content = connPage;
    }

    private void ShowPage(UIElement page, string title) {
      pagesHost.Content = page;
      // The home link shows on the home page and on any titled page. For example, the connection
      // page (title null) hides both links, while the SQL page shows both along with its title.
      navBar.HomePageVisible = page == homePage || !string.IsNullOrEmpty(title);
      navBar.FeaturePageVisible = !string.IsNullOrEmpty(title);
      navBar.FeaturePageTitle = title;
    }

    #region Commands

    private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
      e.CanExecute = true;
    }

    private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e) {
      if (e.Command == Commands.ShowConnectionPage)
        ShowPage(connPage, null);
      else if (e.Command == Commands.ShowHomePage)
        ShowPage(homePage, null);
      else if (e.Command == Commands.ShowSqlPage)
        ShowPage(sqlPage, "SQL-92 Support");
      else if (e.Command == Commands.ShowEfPage) {
        // Outside the professional edition an info message is shown instead, and the current page
        // stays in place.
        if (context.IsProfessionalEdition())
          ShowPage(efPage, "Entity Framework Support");
        else
          UIUtils.ShowInfo("Entity Framework is supported only in Professional Edition of dotConnect for QuickBooks.");
      }
      else if (e.Command == Commands.HomePage)
        StartProcess("http://www.vendor.example/");
      else if (e.Command == Commands.SupportPage)
        StartProcess("http://www.vendor.example/company/contactform.html");
      else if (e.Command == Commands.ShowHelp) {
        string path = Path.GetDirectoryName(GetType().Assembly.Location);
        // The help file path is resolved relative to the executing assembly's folder, one
        // directory up.
        path = Path.Combine(path, @"..\Doc\dcQuickBooks.chm");
        StartProcess(path);
      }
    }

    private static void StartProcess(string link) {
      UIUtils.InvokeAction(() => Process.Start(link));
    }

    private void Window_Closed(object sender, EventArgs e) {
      context.SaveState();
    }

    #endregion
  }
}
