/*
 * Exposes one static BaseSchool that the services page queries and saves through.
 */
namespace DemoProb.Classes
{
    class BaseClass
    {
        public static BaseSchool BaseSchool;
    }
}
