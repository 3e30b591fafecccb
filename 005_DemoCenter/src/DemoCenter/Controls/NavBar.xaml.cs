/*
 * Holds a title and two visibility flags as bindable properties for the navigation bar. Each
 * setter stores the new value and raises PropertyChanged with the property name only when the
 * value differs, so listeners refresh only on real changes.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace DemoCenter.Controls {
  public partial class NavBar : UserControl, INotifyPropertyChanged {
    public NavBar() {
      InitializeComponent();
    }

    string featurePageTitle;
    bool homePageVisible, featurePageVisible;

    public string FeaturePageTitle {
      get { return featurePageTitle; }
      set {
        if (featurePageTitle != value) {
          featurePageTitle = value;
          OnPropertyChanged("FeaturePageTitle");
        }
      }
    }

    public bool HomePageVisible {
      get { return homePageVisible; }
      set {
        if (homePageVisible != value) {
          homePageVisible = value;
          OnPropertyChanged("HomePageVisible");
        }
      }
    }

    public bool FeaturePageVisible {
      get { return featurePageVisible; }
      set {
        if (featurePageVisible != value) {
          featurePageVisible = value;
          OnPropertyChanged("FeaturePageVisible");
        }
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// The null check skips raising the event when nothing has subscribed.
    /// </summary>
    private void OnPropertyChanged(string name) {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(name));
    }
  }
}
