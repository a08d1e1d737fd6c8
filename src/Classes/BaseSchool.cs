using Microsoft.EntityFrameworkCore;

namespace DemoProb.Classes
{
    /// <summary>
    /// The database context of the school: services, clients and their bookings.
    /// </summary>
    public partial class BaseSchool : DbContext
    {
        public virtual DbSet<Service> Service { get; set; }
        public virtual DbSet<Client> Client { get; set; }
        public virtual DbSet<ClientService> ClientService { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            => optionsBuilder.UseNpgsql("Host=localhost;Database=BaseSchool;Username=postgres;Password=postgres");

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // RecordForService builds StartTime as a local time with no zone.
            modelBuilder.Entity<ClientService>().Property(e => e.StartTime).HasColumnType("timestamp without time zone");
        }
    }
}
