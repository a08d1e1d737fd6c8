/*
 * Lists all client bookings with the latest start first and reloads them from the database every
 * 10 seconds. Each row element fills itself in its Loaded handler by looking up the booking whose
 * ID, as text, equals the element's Uid. Email and phone come from the comma-separated Comment,
 * the countdown comes from the start time, and the row colour depends on how near the start is.
 * Rebinding the list on each tick rebuilds the rows, so these lookups run again.
 */
using DemoProb.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace DemoProb.WindowW
{
    /// <summary>
    /// Логика взаимодействия для UpcomingEntries.xaml
    /// </summary>
    public partial class UpcomingEntries : Window
    {
        /// <summary>
        /// Loaded once here and replaced on each tick.
        /// </summary>
        List<ClientService> clientServices = BaseClass.BaseSchool.ClientService.ToList();
        DispatcherTimer timer = new DispatcherTimer();
        public UpcomingEntries()
        {
            InitializeComponent();
            timer.Start();
            timer.Interval = new TimeSpan(0, 0, 10);
            timer.Tick += Timer_Tick;
            // Closing the window stops the timer and detaches it, so the closed window is released.
            Closed += (s, e) => { timer.Stop(); timer.Tick -= Timer_Tick; };
            // OrderBy followed by Reverse puts the latest StartTime at the top.
            ListClientService.ItemsSource = clientServices.OrderBy(x => x.StartTime).Reverse();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // The timer pauses while the modal box is shown and restarts after it, so boxes do not pile up.
            timer.Stop();
            clientServices = BaseClass.BaseSchool.ClientService.ToList();
            // Clearing ItemsSource before assigning the new sequence makes the list regenerate its
            // rows even when the content is unchanged.
            ListClientService.ItemsSource = null;
            ListClientService.ItemsSource = clientServices.OrderBy(x => x.StartTime).Reverse();
            MessageBox.Show("update");
            timer.Start();
        }

        private void Email_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock tbEmail = (TextBlock)sender;
            ClientService clientService = BaseClass.BaseSchool.ClientService.FirstOrDefault(x => x.ID.ToString() == tbEmail.Uid);
            // Comment holds "email,phone" as written by RecordForService, so the part before the
            // first comma is the email.
            if (clientService.Comment != null)
            {
                string[] curEmail = clientService.Comment.Split(',');
                tbEmail.Text = curEmail[0];
            }
            else
                tbEmail.Text = "Не указан";
        }

        private void PhoneNumber_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock tbPhone = (TextBlock)sender;
            ClientService clientService = BaseClass.BaseSchool.ClientService.FirstOrDefault(x => x.ID.ToString() == tbPhone.Uid);
            if (clientService.Comment != null)
            {
                string[] curPhone = clientService.Comment.Split(',');
                // Guarded because a Comment without a comma splits into a single element.
                tbPhone.Text = curPhone.Length > 1 ? curPhone[1] : "Не указан";
            }
            else
                tbPhone.Text = "Не указан";
        }

        private void TimeForStart_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock tbTime = (TextBlock)sender;
            ClientService clientService = BaseClass.BaseSchool.ClientService.FirstOrDefault(x => x.ID.ToString() == tbTime.Uid);
            if (clientService != null)
            {
                // Example: a start 1 day, 2 hours and 5 minutes away shows "1 дней 2 часов 5
                // минут". The value is taken when the row loads and only changes on the next
                // refresh.
                if (clientService.StartTime > DateTime.Now)
                {
                    TimeSpan timeSpan = clientService.StartTime - DateTime.Now;
                    tbTime.Text = $"{timeSpan.Days} дней {timeSpan.Hours} часов {timeSpan.Minutes} минут";
                }
                else
                    tbTime.Text = "Запись окончена";
            }
            else
                tbTime.Text = "Не найдено";
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            Grid grid = (Grid)sender;
            ClientService clientService = BaseClass.BaseSchool.ClientService.FirstOrDefault(x => x.ID.ToString() == grid.Uid);
            // A start within the next hour turns the row red. A start that has already passed
            // turns it pale green, since a non-positive gap is always under an hour. A start 2
            // hours ahead keeps the default background.
            TimeSpan next = new TimeSpan(1, 0, 0);
            if ((clientService.StartTime - DateTime.Now) < next && clientService.StartTime > DateTime.Now)
                grid.Background = new SolidColorBrush(Colors.IndianRed);
            else if (clientService.StartTime <= DateTime.Now && (clientService.StartTime - DateTime.Now) < next)
                grid.Background = new BrushConverter().ConvertFrom("#FFE7FABF") as SolidColorBrush;
        }
    }
}
