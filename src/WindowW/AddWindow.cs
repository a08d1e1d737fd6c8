using DemoProb.Classes;

namespace DemoProb.WindowW
{
    /// <summary>
    /// The edit window given a new service, which its Save adds to BaseClass.BaseSchool.Service.
    /// </summary>
    public class AddWindow : CreateWindow
    {
        public AddWindow() : base(new Service())
        {
            Title = "Добавление услуги";
        }
    }
}
