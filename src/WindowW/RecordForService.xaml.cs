/*
 * Books a client for one service. The constructor loads the service whose ID matches the given
 * string and shows its title, its price after discount and its length in minutes. Picking a row in
 * the client list selects the client, and typing a start hour and minute fills in the computed end
 * time. The end hour and minute are kept in fields that the save handler later checks against the
 * 9-to-18 working day. Saving runs a chain of checks, shows an error box at the first one that
 * fails, and otherwise stores a ClientService row and closes the window.
 */
using DemoProb.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DemoProb.WindowW
{
    /// <summary>
    /// Логика взаимодействия для RecordForService.xaml
    /// </summary>
    public partial class RecordForService : Window
    {
        Service service = new Service();
        /// <summary>
        /// Read once at construction and bound to the client list in the constructor.
        /// </summary>
        List<Client> clients = BaseClass.BaseSchool.Client.ToList();
        /// <summary>
        /// Replaced by the picked row in ListClient_SelectionChanged; its ID becomes ClientID on
        /// save.
        /// </summary>
        Client client = new Client();
        /// <summary>
        /// End time of the visit, computed in clockTimeStart_TextChanged and read by
        /// SaveButton_Click; both fields stay 0 until a start time has been parsed.
        /// </summary>
        int hourEnd;
        int minutesEnd;
        public RecordForService(string uId)
        {
            InitializeComponent();
            ListClient.ItemsSource = clients;
            // The ID is compared as text, so uId must be the exact string form of a service ID.
            service = BaseClass.BaseSchool.Service.FirstOrDefault(x => x.ID.ToString() == uId);
            TitleService.Text += service.Title;
            // Discount is used as a fraction of the cost: a cost of 1000 with discount 0.25 shows
            // 1000 - 250 = 750 р., and the int cast drops any fractional part.
            if (service.Discount == null || service.Discount == 0)
                CostService.Text += $"{Convert.ToInt32(service.Cost)} р.";
            else
                CostService.Text += $"{(int)((double)service.Cost - ((double)service.Cost * (double)service.Discount))} р.";
            // Integer division, so 5400 seconds shows as 90 minutes and leftover seconds are
            // dropped.
            DurationService.Text += $"{service.DurationInSeconds / 60} минут";
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            ListClient.ItemsSource = null;
        }

        private void ListClient_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            client = (Client)ListClient.SelectedItem;
            // The name written here is what SaveButton_Click inspects to decide whether a client
            // is chosen.
            ClientName.Text = client.LastName + " " + client.FirstName + " " + client.Patronymic;
        }

        private void clockTimeStart_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Convert.ToInt32 throws on empty or non-numeric text; the empty catch then leaves the
            // end time as it was.
            try
            {
                if (clockTimeStart.Text != string.Empty || minTimeStart.Text != string.Empty)
                {
                    if (Convert.ToInt32(clockTimeStart.Text) >= 24 || Convert.ToInt32(minTimeStart.Text) >= 60)
                    {
                        MessageBox.Show("Неверная дата", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // The duration is split into whole hours and leftover minutes: 5400
                        // seconds gives 1 hour and 30 minutes.
                        int hours = service.DurationInSeconds / 3600;
                        int min = (service.DurationInSeconds - (hours * 3600)) / 60;
                        hourEnd = Convert.ToInt32(clockTimeStart.Text) + hours;
                        minutesEnd = Convert.ToInt32(minTimeStart.Text) + min;
                        // Overflowing minutes carry into the hour: a 17:45 start plus 1:30 gives
                        // 18:75, which becomes 19:15.
                        if (minutesEnd >= 60)
                        {
                            hourEnd += 1;
                            minutesEnd -= 60;
                        }
                        // Wraps past midnight, so a 23:30 start plus one hour ends at 0:30.
                        if (hourEnd >= 24)
                        {
                            hourEnd -= 24;
                        }
                        // Minutes are zero-padded, so 12:05 shows as 12:05, not 12:5.
                        clockTimeEnd.Text = $"{hourEnd}:{minutesEnd:00}";
                    }
                }
            }
            catch { }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            Regex regexEmail = new Regex(@"^[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}$");
            // The phone is an optional plus followed by 9 to 15 digits, the first of which is not
            // 0.
            Regex regexPhone = new Regex(@"^\+?[1-9][0-9]{8,14}$");
            if (!regexEmail.IsMatch(Email.Text))
            {
                MessageBox.Show("Введена некорректная почта", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (!int.TryParse(clockTimeStart.Text, out int hourStart) || !int.TryParse(minTimeStart.Text, out int minStart) || hourStart >= 24 || minStart >= 60)
            {
                MessageBox.Show("Указано неверное время", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (hourStart > 18 || hourStart < 9 || hourEnd * 60 + minutesEnd > 18 * 60)
            {
                // Reached when the start hour is outside 9 to 18 or the end time, counted in
                // minutes since midnight, exceeds 1080 (18:00). A 17:45 start lasting 1:30 ends at
                // 19:15, which is 1155 minutes, so it lands here.
                MessageBox.Show("Рабочий день с 9 до 18. Укажите время, согласно графику работы.", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (ClientName.Text == "не выбран")
            {
                // The client check compares the label against its placeholder text rather than
                // testing the client field.
                MessageBox.Show("Клиент не выбран", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // The date and phone checks run only after the time and client checks pass, so the
                // first failing rule in this order is the one reported.
                if (Calendar.SelectedDate == null)
                    MessageBox.Show("Выбрана неверная дата", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                else if (Calendar.SelectedDate.Value.Date == DateTime.Today)
                    MessageBox.Show("На сегодня записаться нельзя", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                else if (!regexPhone.IsMatch(PhoneNumber.Text))
                    MessageBox.Show("Введен некорректный номер", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                else
                {
                    DateTime date = Calendar.SelectedDate.Value;
                    // StartTime joins the picked calendar day with the typed hour and minute at
                    // zero seconds. Email and phone are packed into Comment as "email,phone", the
                    // format UpcomingEntries splits on the comma.
                    ClientService clientService = new ClientService()
                    {
                        ClientID = client.ID,
                        ServiceID = service.ID,
                        StartTime = new DateTime(date.Year, date.Month, date.Day, hourStart, minStart, 0),
                        Comment = Email.Text + "," + PhoneNumber.Text
                    };
                    // The row is persisted only by SaveChanges, and the window closes only after
                    // that call returns.
                    BaseClass.BaseSchool.ClientService.Add(clientService);
                    BaseClass.BaseSchool.SaveChanges();
                    MessageBox.Show("Запись добавлена", "Уведомление", MessageBoxButton.OK, MessageBoxImage.Information);
                    Close();
                }
            }
        }
    }
}
