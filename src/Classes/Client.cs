/*
 * A school client row: an ID key and a three-part name.
 */
namespace DemoProb.Classes
{
    public partial class Client
    {
        public int ID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Patronymic { get; set; }
    }
}
