using DemoProb.Classes;
using DemoProb.Pages;
using DemoProb.WindowW;
using System.Windows;

namespace DemoProb
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            FrameMain.Frame = MainFrame;
            FrameMain.Frame.Navigate(new MainPage());
        }

        /// <summary>
        /// The page's buttons read "admin" only when they load, so a new page is shown.
        /// </summary>
        private void Admin_Changed(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["admin"] = Admin.IsChecked == true;
            FrameMain.Frame.Navigate(new MainPage());
        }

        private void Upcoming_Click(object sender, RoutedEventArgs e)
        {
            new UpcomingEntries().Show();
        }
    }
}
