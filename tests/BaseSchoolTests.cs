/*
 * Runs the data calls the pages make against the real database. Each test works through the shared
 * BaseClass.BaseSchool context and then rereads through a fresh BaseSchool, so it sees what
 * reached the database rather than the tracked copy.
 */
using DemoProb.Classes;
using System;
using System.Linq;
using Xunit;

namespace DemoProb.Tests
{
    /// <summary>
    /// The data layer as the program uses it, against the database that .ci/run loads from src/BaseSchool.sql.
    /// Each test leaves the data as it found it.
    /// </summary>
    public class BaseSchoolTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts with a fresh
        /// context and no entities tracked by another test.
        /// </summary>
        public BaseSchoolTests()
        {
            // As App does before any page opens.
            BaseClass.BaseSchool = new BaseSchool();
        }

        [Fact]
        public void ShippedServicesAndClientsLoad()
        {
            var services = BaseClass.BaseSchool.Service.ToList();
            // The counts of five services and three clients come from the loaded data, so a
            // leftover test row would change them.
            Assert.Equal(5, services.Count);
            Assert.Contains(services, x => x.Discount == null);
            Assert.Contains(services, x => x.Discount == 0.25);
            Assert.Equal(3, BaseClass.BaseSchool.Client.ToList().Count);
        }

        [Fact]
        public void SearchFindsCyrillicTitleInAnotherCase()
        {
            string text = "АНГЛИЙСК";
            // ToLower on both sides makes the match case-insensitive, and EF translates it into
            // the query, so the database lowers the Cyrillic text.
            var found = BaseClass.BaseSchool.Service.Where(x => x.Title.ToLower().Contains(text.ToLower())).ToList();
            Assert.Equal(2, found.Count);
        }

        [Fact]
        public void BookingKeepsLocalStartTimeAndComment()
        {
            DateTime day = DateTime.Today.AddDays(1);
            ClientService clientService = new ClientService()
            {
                ClientID = BaseClass.BaseSchool.Client.First().ID,
                ServiceID = BaseClass.BaseSchool.Service.First().ID,
                StartTime = new DateTime(day.Year, day.Month, day.Day, 10, 30, 0),
                Comment = "test@mail.ru" + "," + "+79990001122"
            };
            BaseClass.BaseSchool.ClientService.Add(clientService);
            BaseClass.BaseSchool.SaveChanges();
            try
            {
                // A new context reads from the database, where the shared one would hand back the
                // same tracked object.
                ClientService saved = new BaseSchool().ClientService.Single(x => x.ID == clientService.ID);
                // Equal values show that the local 10:30 came back unshifted.
                Assert.Equal(clientService.StartTime, saved.StartTime);
                Assert.Equal("test@mail.ru,+79990001122", saved.Comment);
            }
            finally
            {
                BaseClass.BaseSchool.ClientService.Remove(clientService);
                BaseClass.BaseSchool.SaveChanges();
            }
        }

        [Fact]
        public void ServiceIsAddedEditedAndRemoved()
        {
            // As CreateWindow saves: AddWindow hands it a new service, Edit_Click a loaded one.
            Service service = new Service() { Title = "Тестовая услуга", Cost = 1000, DurationInSeconds = 1800, Discount = null };
            // Update on an entity whose ID is 0 marks it Added, as when CreateWindow saves a new
            // service, and SaveChanges then fills in the ID.
            BaseClass.BaseSchool.Service.Update(service);
            BaseClass.BaseSchool.SaveChanges();
            try
            {
                Assert.Equal("Тестовая услуга", new BaseSchool().Service.Single(x => x.ID == service.ID).Title);

                service.Cost = 1250;
                service.Discount = 0.05;
                // The service is now tracked and has a key, so Update marks it Modified.
                BaseClass.BaseSchool.Service.Update(service);
                BaseClass.BaseSchool.SaveChanges();
                Service edited = new BaseSchool().Service.Single(x => x.ID == service.ID);
                Assert.Equal(1250, edited.Cost);
                Assert.Equal(0.05, edited.Discount);
            }
            finally
            {
                BaseClass.BaseSchool.Service.Remove(service);
                BaseClass.BaseSchool.SaveChanges();
            }
            // Runs after the finally block and confirms that the row is gone from the database.
            Assert.False(new BaseSchool().Service.Any(x => x.ID == service.ID));
        }
    }
}
