/*
 * Lists services from the shared BaseSchool and lets the user search, filter by discount and sort
 * by cost. Search builds listSearchItems from a title query, the discount filter narrows that into
 * listBoxItems, and the cost sort only reorders what listBoxItems holds, so each earlier step
 * resets the later ones. Item-template Loaded handlers look up their service through the Uid on
 * their control to format price, discount and row highlighting. Edit, delete and add buttons show
 * only when the application's "admin" property is true, and the lists are reloaded after a child
 * window closes or a deletion succeeds.
 */
using DemoProb.Classes;
using DemoProb.WindowW;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace DemoProb.Pages
{
    /// <summary>
    /// Логика взаимодействия для MainPage.xaml
    /// </summary>
    public partial class MainPage : Page
    {
        /// <summary>
        /// Services currently bound after filtering; the sort handlers read this list but never
        /// replace it.
        /// </summary>
        List<Service> listBoxItems = BaseClass.BaseSchool.Service.ToList();
        /// <summary>
        /// Search result set the discount filter starts from. Both initializers read
        /// BaseClass.BaseSchool, so it must be set before the page is constructed or they throw.
        /// </summary>
        List<Service> listSearchItems = BaseClass.BaseSchool.Service.ToList();

        public MainPage()
        {
            InitializeComponent();
            ListServices.ItemsSource = listBoxItems;
            // Runs after binding, because the count reads ListServices.Items.
            CountText();
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            Grid grid = (Grid)sender;

            // The Grid's Uid carries the service ID as text, so the match compares string forms.
            Service service = BaseClass.BaseSchool.Service.FirstOrDefault(x => x.ID.ToString() == grid.Uid);

            // For a null Discount the lifted comparison is false, so only positive discounts tint
            // the row.
            if (service.Discount >0 && service.Discount != null)
                grid.Background = (Brush)new BrushConverter().ConvertFrom("#FFE7FABF");
        }



        private void InfoService_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;

            int id = Convert.ToInt32(textBlock.Uid);


            Service myService = BaseClass.BaseSchool.Service.FirstOrDefault(x => x.ID == id);

            foreach (Service Service in listBoxItems)
            {
                // Discount is a fraction: Cost 1000 with Discount 0.15 gives 1000 - 150 = 850. The
                // int cast drops any fractional part, and integer division turns 5400 seconds into
                // 90 minutes, discarding leftover seconds.
                if(myService.Discount == null)
                {
                    textBlock.Text = string.Format("{0} рублей за {1} минут", (int)myService.Cost, myService.DurationInSeconds / 60);
                }
                else 
                textBlock.Text = string.Format("{0} рублей за {1} минут", (int)((double)myService.Cost - ((double)myService.Cost * myService.Discount)), myService.DurationInSeconds / 60);
            }
        }

        private void Discount_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;

            int id = Convert.ToInt32(textBlock.Uid);


            Service myService = BaseClass.BaseSchool.Service.FirstOrDefault(x => x.ID == id);

            foreach (Service Service in listBoxItems)
            {
                // A Discount of 0.25 is shown as "* скидка 25%"; zero or null clears the text.
                if (myService.Discount > 0)
                    textBlock.Text = string.Format("* скидка {0}%", myService.Discount * 100);
                else 
                    textBlock.Text = "";
            }
        }

        private void CostNoDiscount_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;

            int id = Convert.ToInt32(textBlock.Uid);


            Service myService = BaseClass.BaseSchool.Service.FirstOrDefault(x => x.ID == id);

            foreach (Service Service in listBoxItems)
            {
                // The struck-through original price appears only for a discount above zero.
                if (myService.Discount > 0)
                {
                    // The int cast drops the fractional part of Cost.
                    textBlock.Text = string.Format("{0} ", (int)myService.Cost);
                    textBlock.TextDecorations = TextDecorations.Strikethrough;
                }
                else
                    textBlock.Text = "";
            }
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            Button but = (Button) sender;

            Service service = BaseClass.BaseSchool.Service.FirstOrDefault(x =>x.ID.ToString() == but.Uid);

            // The window is modeless, so the page stays usable. The sort buttons stay disabled and
            // the filter is reset to All until Cw_Closed rebinds the list.
            CreateWindow cw = new CreateWindow(service);
            cw.Show();

            cw.Closed += Cw_Closed;
            SortCost1.IsEnabled = false;
            SortCost2.IsEnabled = false;
            Filter.SelectedItem = All;
        }

        private void Cw_Closed(object sender, EventArgs e)
        {
            // Setting null first makes the control drop its old items before the fresh query with
            // the edits is bound.
            ListServices.ItemsSource = null;
            ListServices.ItemsSource = BaseClass.BaseSchool.Service.ToList();
            SortCost1.IsEnabled = true;
            SortCost2.IsEnabled = true;
            CountText();
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Действительно удалить услугу?", "Подтверждение",MessageBoxButton.YesNo, MessageBoxImage.Question);

            switch (result)
            {
                case MessageBoxResult.Yes:
                    Button but = (Button)sender;

                    Service service = BaseClass.BaseSchool.Service.FirstOrDefault(x => x.ID.ToString() == but.Uid);

                    // All ClientService rows are loaded and scanned. The first one pointing at
                    // this service blocks deletion, so bookings acts as a flag and never exceeds
                    // 1.
                    var clientServices = BaseClass.BaseSchool.ClientService.ToList();
                    int bookings = 0;

                    foreach (var item in clientServices)
                    {
                        if(item.ServiceID == service.ID)
                        {
                            MessageBox.Show("На данную услугу еще остались записи. Услуга не может быть удалена", "Уведомление", MessageBoxButton.OK, MessageBoxImage.Information);
                            bookings += 1;
                            break;
                        }
                    }

                    if (bookings == 0)
                    {
                        // Remove and SaveChanges run only when no booking was found. Afterwards
                        // both lists are reset to the full service set from the database.
                        BaseClass.BaseSchool.Service.Remove(service);
                        BaseClass.BaseSchool.SaveChanges();
                        MessageBox.Show("Услуга удалена", "Уведомление", MessageBoxButton.OK, MessageBoxImage.Information);

                        ListServices.ItemsSource = null;
                        ListServices.ItemsSource = listBoxItems = listSearchItems = BaseClass.BaseSchool.Service.ToList();
                        CountText();
                    }
                    break;

                case MessageBoxResult.No:
                    break;
            }
        }

        private void SortCost1_Checked(object sender, RoutedEventArgs e)
        {
            // OrderBy followed by Reverse gives descending cost. The bound source is a sequence
            // over listBoxItems, not a new list.
            ListServices.ItemsSource = listBoxItems.OrderBy(x => x.Cost).Reverse();
        }

        private void SortCost2_Checked(object sender, RoutedEventArgs e)
        {
            ListServices.ItemsSource = listBoxItems.OrderBy(x => x.Cost);
        }

        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            Button but = (Button)sender;

            // Properties holds objects, so the unboxing cast throws if "admin" is absent or not a
            // bool.
            if ((bool)Application.Current.Properties["admin"])
                but.Visibility = Visibility.Visible;
            else
                but.Visibility = Visibility.Collapsed;
        }

        private void Delete_Loaded(object sender, RoutedEventArgs e)
        {
            Button but = (Button)sender;

            if ((bool)Application.Current.Properties["admin"])
                but.Visibility = Visibility.Visible;
            else
                but.Visibility = Visibility.Collapsed;
        }

        private void Filter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The comparisons are by reference against the named filter items.
            if (Filter.SelectedItem == All)
            {
                listBoxItems = listSearchItems;
            }
            else if (Filter.SelectedItem == oneFilter)
            {
                // Lower bounds are inclusive and upper bounds exclusive, so 0.05 falls in the
                // second range. A null Discount falls in the first range, and 1.0 in the last.
                listBoxItems = listSearchItems.Where(x => x.Discount == null || x.Discount < 0.05).ToList();
            }
            else if (Filter.SelectedItem == twoFilter)
            {
                listBoxItems = listSearchItems.Where(x => x.Discount >= 0.05 && x.Discount < 0.15).ToList();
            }
            else if (Filter.SelectedItem == threeFilter)
            {
                listBoxItems = listSearchItems.Where(x => x.Discount >= 0.15 && x.Discount < 0.30).ToList();
            }
            else if (Filter.SelectedItem == fourFilter)
            {
                listBoxItems = listSearchItems.Where(x => x.Discount >= 0.30 && x.Discount < 0.70).ToList();
            }
            else if (Filter.SelectedItem == fiveFilter)
            {
                listBoxItems = listSearchItems.Where(x => x.Discount >= 0.70 && x.Discount <= 1.0).ToList();
            }
            // Unchecking both sort buttons shows the new filter result in its stored order.
            SortCost1.IsChecked = false;
            SortCost2.IsChecked = false;

            ListServices.ItemsSource = listBoxItems;
            CountText();
        }

        private void ThrowOff_Click(object sender, RoutedEventArgs e)
        {
            listBoxItems = listSearchItems = BaseClass.BaseSchool.Service.ToList();
            SortCost1.IsChecked = false;
            SortCost2.IsChecked = false;
            // This assignment raises Filter_SelectionChanged. That handler sets listBoxItems back
            // to listSearchItems, which was reassigned on the line above too.
            Filter.SelectedItem = All;

            ListServices.ItemsSource = listBoxItems;

            // Clearing a non-empty Search raises Search_TextChanged, which requeries all services
            // and resets the filter and sorts again.
            Search.Text = string.Empty;
            CountText();
        }

        private void CountText()
        {
            // Shows visible versus total, e.g. "4 из 12" when a filter leaves 4 of 12 services.
            Count.Text = string.Format("{0} из {1}", ListServices.Items.Count, BaseClass.BaseSchool.Service.Count());
        }

        private void Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            SortCost1.IsChecked = false;
            SortCost2.IsChecked = false;
            // Setting All may raise Filter_SelectionChanged against the old listSearchItems, which
            // the lines below then replace.
            Filter.SelectedItem = All;

            // Both sides are lowercased, so "abc" matches a title "ABCd"; empty text returns every
            // service.
            if (Search.Text.Length > 0)
                listSearchItems = BaseClass.BaseSchool.Service.Where(x => x.Title.ToLower().Contains(Search.Text.ToLower())).ToList();
            else
                listSearchItems = BaseClass.BaseSchool.Service.ToList();

            listBoxItems = listSearchItems;

            ListServices.ItemsSource = listBoxItems;

            CountText();
        }

        private void addService_Click(object sender, RoutedEventArgs e)
        {
            AddWindow addWindow = new AddWindow();
            addWindow.Show();

            // Wind_Closed reloads both lists so the new service appears.
            addWindow.Closed += Wind_Closed;
        }

        private void Wind_Closed(object sender, EventArgs e)
        {
            ListServices.ItemsSource = null;
            ListServices.ItemsSource = listBoxItems = listSearchItems = BaseClass.BaseSchool.Service.ToList();
            CountText();
        }

        private void addService_Loaded(object sender, RoutedEventArgs e)
        {
            Button but = (Button)sender;

            if ((bool)Application.Current.Properties["admin"])
                but.Visibility = Visibility.Visible;
            else
                but.Visibility = Visibility.Collapsed;
        }

        private void Record_Click(object sender, RoutedEventArgs e)
        {
            Button but = (Button)sender;

            // The button's Uid, the service ID as text, is passed unchanged.
            RecordForService recordForService = new RecordForService(but.Uid);
            recordForService.Show();
        }

        private void Record_Loaded(object sender, RoutedEventArgs e)
        {
            Button but = (Button)sender;

            // Inverse of the other buttons: recording is offered only when "admin" is false.
            if ((bool)Application.Current.Properties["admin"])
                but.Visibility = Visibility.Collapsed;
            else
                but.Visibility = Visibility.Visible;
        }
    }
}
