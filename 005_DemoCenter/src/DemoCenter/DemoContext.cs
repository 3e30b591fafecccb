/*
 * Shares one connection string and one lazily built QuickBooksConnection among the pages.
 * LoadState and SaveState read and write the string in a text file under the user's
 * application-data folder.
 */
using System;
using System.ComponentModel;
using System.IO;

using Devart.Data.QuickBooks;

namespace DemoCenter {
  // The state the pages share: the connection string (kept between runs) and its connection.
  public class DemoContext {

    QuickBooksConnection connection;
    string connectionString = "";

    public DemoContext() {
      // For example, AppData\Roaming\Devart\dotConnect for QuickBooks\DemoCenter.txt.
      StateFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        "Devart", "dotConnect for QuickBooks", "DemoCenter.txt");
    }

    public string StateFile { get; set; }

    public string ConnectionString {
      get { return connectionString; }
      set {
        // A changed string disposes the cached connection, so the next GetConnection builds one on
        // the new string; null is stored as "".
        if (connectionString != value) {
          connectionString = value ?? "";
          if (connection != null) {
            connection.Dispose();
            connection = null;
          }
        }
      }
    }

    public void LoadState() {
      if (File.Exists(StateFile))
        ConnectionString = File.ReadAllText(StateFile).Trim();
    }

    public void SaveState() {
      // The folders are created first because WriteAllText fails when the directory is missing.
      Directory.CreateDirectory(Path.GetDirectoryName(StateFile));
      File.WriteAllText(StateFile, connectionString);
    }

    public QuickBooksConnection GetConnection() {
      // The same instance is returned on every call until the connection string changes.
      if (connection == null)
        connection = new QuickBooksConnection(connectionString);
      return connection;
    }

    // Entity Framework support comes with a valid dotConnect for QuickBooks licence.
    public bool IsProfessionalEdition() {
      return LicenseManager.IsValid(typeof(QuickBooksConnection));
    }
  }
}
