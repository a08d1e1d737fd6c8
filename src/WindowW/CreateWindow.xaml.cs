/*
 * A form that edits one Service. The constructor copies the service's fields into four text boxes,
 * Save checks them in order and writes them back before saving through the shared context, and
 * Cancel closes without touching the service. AddWindow passes in a new service so that the same
 * form also adds services.
 */
using DemoProb.Classes;
using System.Windows;

namespace DemoProb.WindowW
{
    /// <summary>
    /// Логика взаимодействия для CreateWindow.xaml
    /// </summary>
    public partial class CreateWindow : Window
    {
        /// <summary>
        /// The instance on show; Save changes it in place, so the caller's object carries the
        /// edits.
        /// </summary>
        Service service;
        public CreateWindow(Service service)
        {
            InitializeComponent();
            this.service = service;
            TitleService.Text = service.Title;
            CostService.Text = service.Cost.ToString();
            DurationService.Text = service.DurationInSeconds.ToString();
            // A null discount gives an empty box, which Save reads back as null.
            DiscountService.Text = service.Discount.ToString();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Nothing is written into the service unless every box holds a valid value.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Needs a start value because an empty discount box skips the TryParse that would
            // assign it.
            double discount = 0;
            if (TitleService.Text.Trim() == string.Empty)
                MessageBox.Show("Введите название услуги", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            else if (!decimal.TryParse(CostService.Text, out decimal cost))
                MessageBox.Show("Введена некорректная стоимость", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            else if (!int.TryParse(DurationService.Text, out int duration))
                MessageBox.Show("Введена некорректная длительность", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            else if (DiscountService.Text != string.Empty && !double.TryParse(DiscountService.Text, out discount))
                MessageBox.Show("Введена некорректная скидка", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            else
            {
                service.Title = TitleService.Text;
                service.Cost = cost;
                service.DurationInSeconds = duration;
                // An empty box stores null, not the 0 that discount still holds.
                service.Discount = DiscountService.Text == string.Empty ? null : discount;
                // A service the context does not track yet (from AddWindow) is added; a loaded one is updated.
                BaseClass.BaseSchool.Service.Update(service);
                BaseClass.BaseSchool.SaveChanges();
                Close();
            }
        }
    }
}
