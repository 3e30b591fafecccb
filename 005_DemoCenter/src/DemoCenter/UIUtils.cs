/*
 * Message boxes and a timed runner for actions, used by the Demo Center pages.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace DemoCenter {
  public static class UIUtils {

    public static void ShowInfo(string message) {
      MessageBox.Show(message, "Demo Center", MessageBoxButton.OK, MessageBoxImage.Information);
    }

    public static void ShowWarning(string message) {
      MessageBox.Show(message, "Demo Center", MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    public static void ShowError(string message) {
      MessageBox.Show(message, "Demo Center", MessageBoxButton.OK, MessageBoxImage.Error);
    }

    // Runs the action with the wait cursor and returns its time in ms; an exception is shown, not thrown.
    public static long InvokeAction(Action action) {
      Stopwatch watch = Stopwatch.StartNew();
      // OverrideCursor applies to the whole application until it is reset.
      Mouse.OverrideCursor = Cursors.Wait;
      try {
        action();
      }
      catch (Exception ex) {
        // Reset before the error box, so the box does not show the wait cursor.
        Mouse.OverrideCursor = null;
        ShowError(ex.Message);
      }
      finally {
        Mouse.OverrideCursor = null;
      }
      // Returned even after a failure, and then includes the time the error box stayed open.
      return watch.ElapsedMilliseconds;
    }
  }
}
