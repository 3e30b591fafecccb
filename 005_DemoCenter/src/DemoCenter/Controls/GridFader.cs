/*
 * Animates the WPF host's own opacity whenever its content is swapped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DemoCenter.Controls {
  // The page host: fades each new page in.
  public class GridFader : ContentControl {

    protected override void OnContentChanged(object oldContent, object newContent) {
      base.OnContentChanged(oldContent, newContent);
      // Opacity restarts at 0 and reaches 1 after 300 ms, replacing any fade still running.
      BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(300)));
    }
  }
}
