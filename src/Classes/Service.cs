namespace DemoProb.Classes
{
    public partial class Service
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public decimal Cost { get; set; }
        public int DurationInSeconds { get; set; }
        /// <summary>
        /// A fraction of the cost: 0.25 is 25%. Null means no discount.
        /// </summary>
        public double? Discount { get; set; }
    }
}
