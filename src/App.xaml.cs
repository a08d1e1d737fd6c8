using DemoProb.Classes;
using System.Windows;

namespace DemoProb
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Runs before StartupUri opens MainWindow: MainPage reads the context in its field
        /// initializers and its Loaded handlers unbox "admin".
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            BaseClass.BaseSchool = new BaseSchool();
            Current.Properties["admin"] = false;
            base.OnStartup(e);
        }
    }
}
