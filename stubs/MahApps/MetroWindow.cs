// Stands in for MahApps.Metro's MetroWindow (a styled WPF window): a plain Window, so that XAML
// and code deriving from it compile; it draws no styled chrome.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
