/*
 * Lists sample SQL statements in navList and runs the text in sqlBox when the ExecuteSQL command
 * fires. The statement goes through a QuickBooksDataAdapter on the shared context's connection,
 * and the resulting rows appear in dataGrid. SampleItem is the list's row type. Level 0 entries
 * title groups of level 1 entries, and only level 1 entries carry query text in Tag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Devart.Data.QuickBooks;

namespace DemoCenter.Pages {
  public partial class SqlPage : UserControl {

    DemoContext context;
    List<SampleItem> items;

    public SqlPage(DemoContext context) {
      this.context = context;
      items = new List<SampleItem>();
      // Samples are added before navList gets its ItemsSource. A plain List raises no change
      // notifications, so items added afterwards would not appear.
      PrepareSamples();
      InitializeComponent();
      navList.ItemsSource = items;
      // Index 1 selects the first real query (Invoices) rather than the SELECT heading at index 0.
      navList.SelectedIndex = 1;
    }

    void PrepareSamples() {
      items.Add(new SampleItem(0, "SELECT", "", ""));
      items.Add(new SampleItem(1, "Invoices", "", 
@"SELECT Id, DocNumber, MetaData_CreateTime
FROM Invoice"));
      items.Add(new SampleItem(1, "Customers", "",
@"SELECT Id, DisplayName, CompanyName
FROM Customer"));
      items.Add(new SampleItem(1, "Customers JOIN Invoice", "",
@"SELECT c.Id, c.DisplayName, c.CompanyName, f.Id
FROM Customer c
JOIN Invoice f ON c.Id = f.CustomerRefId"));
      items.Add(new SampleItem(1, "Invoice JOIN Customers", "",
@"SELECT f.Id, c.Id, c.DisplayName, c.CompanyName
FROM Invoice f
JOIN Customer c ON f.CustomerRefId = c.Id"));
      // Run in order, INSERT creates 'Customer 1' and UPDATE renames it to 'New Customer 1'.
      // DELETE matches either name, so it cleans up after one or both earlier steps.
      items.Add(new SampleItem(0, "CUD", "", null));
      items.Add(new SampleItem(1, "INSERT Customer", "",
@"INSERT INTO Customer (DisplayName, Notes) VALUES ('Customer 1', 'Customer')
RETURNING Id"));
      items.Add(new SampleItem(1, "UPDATE Customer", "",
@"UPDATE Customer SET DisplayName = 'New Customer 1'
WHERE DisplayName = 'Customer 1'"));
      items.Add(new SampleItem(1, "DELETE Customer", "",
@"DELETE FROM Customer
WHERE DisplayName = 'Customer 1' OR DisplayName = 'New Customer 1'"));
      items.Add(new SampleItem(0, "METADATA", "", null));
      // The metadata samples query the SYS_ tables, which describe tables, columns and
      // constraints.
      items.Add(new SampleItem(1, "Tables", "",
@"SELECT TABLE_NAME, TABLE_TYPE, CUSTOM, CAN_QUERY, API_NAME
FROM SYS_TABLES"));
      items.Add(new SampleItem(1, "Columns", "",
@"SELECT TABLE_NAME, COLUMN_NAME, DATA_TYPE, IS_NULLABLE
FROM SYS_COLUMNS"));
      items.Add(new SampleItem(1, "Constraints", "",
@"SELECT TABLE_NAME, CONSTRAINT_NAME, CONSTRAINT_TYPE
FROM SYS_TABLE_CONSTRAINTS"));
      // Joining each referential constraint to the table constraint named by its
      // unique_constraint_name gives the name of the table that the foreign key references.
      items.Add(new SampleItem(1, "Foreign Keys", "",
@"SELECT tc.TABLE_NAME, rc.CONSTRAINT_NAME, rc.UNIQUE_CONSTRAINT_NAME, rc.DELETE_RULE
FROM SYS_REFERENTIAL_CONSTRAINTS rc
JOIN SYS_TABLE_CONSTRAINTS tc ON rc.unique_constraint_name = tc.constraint_name"));
      // The extra join on the referential constraint's own name adds key column usage, giving one
      // row per foreign key column.
      items.Add(new SampleItem(1, "Foreign Keys columns", "",
@"SELECT tc.TABLE_NAME, rc.CONSTRAINT_NAME, kcu.COLUMN_NAME
FROM SYS_REFERENTIAL_CONSTRAINTS rc
JOIN SYS_TABLE_CONSTRAINTS tc ON rc.unique_constraint_name = tc.constraint_name
JOIN SYS_KEY_COLUMN_USAGE kcu ON rc.constraint_name =  kcu.constraint_name"));
    }

    private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
      // Only ExecuteSQL is marked handled; other commands are left unhandled so other bindings can
      // answer them.
      if (e.Command == Commands.ExecuteSQL) {
        e.CanExecute = true;
        e.Handled = true;
      }
    }

    private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e) {
      if (e.Command == Commands.ExecuteSQL) {
        // An empty query is rejected before any connection is requested.
        if (string.IsNullOrEmpty(sqlBox.Text)) {
          UIUtils.ShowWarning("Please select sample query or enter it manually.");
          return;
        }
        // The fill and the grid update run inside UIUtils.InvokeAction, and the long it returns is
        // written to execTimeBox.
        long execTime = UIUtils.InvokeAction(() => {
          DataTable table = new DataTable();
          // Only the adapter is disposed here; the connection from context.GetConnection is left
          // open for the context to manage.
          using (QuickBooksDataAdapter da = new QuickBooksDataAdapter(sqlBox.Text, context.GetConnection())) {
            da.Fill(table);
          }
          dataGrid.ItemsSource = table.DefaultView;
        });
        execTimeBox.Text = execTime.ToString();
      }
    }
  }

  /// <summary>
  /// Bindable list entry whose setters compare against the stored value and raise PropertyChanged
  /// with the property name only when it changes.
  /// </summary>
  public sealed class SampleItem : INotifyPropertyChanged {

    /// <summary>
    /// Fields are assigned directly, so construction raises no PropertyChanged events.
    /// </summary>
    public SampleItem(int level, string title, string description, object tag) {
      this.level = level;
      this.title = title;
      this.description = description;
      this.tag = tag;
    }

    int level;
    bool highlight;
    string title, description;
    object tag;

    public int Level {
      get { return level; }
      set {
        if (level != value) {
          level = value;
          OnPropertyChanged("Level");
        }
      }
    }

    public bool Highlight {
      get { return highlight; }
      set {
        if (highlight != value) {
          highlight = value;
          OnPropertyChanged("Highlight");
        }
      }
    }

    public string Title {
      get { return title; }
      set {
        if (title != value) {
          title = value;
          OnPropertyChanged("Title");
        }
      }
    }

    public string Description {
      get { return description; }
      set {
        if (description != value) {
          description = value;
          OnPropertyChanged("Description");
        }
      }
    }

    public object Tag {
      get { return tag; }
      set {
        // Tag is typed object, so != compares references. Two distinct but equal strings therefore
        // count as a change.
        if (tag != value) {
          tag = value;
          OnPropertyChanged("Tag");
        }
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;
    private void OnPropertyChanged(string name) {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(name));
    }
  }
}
