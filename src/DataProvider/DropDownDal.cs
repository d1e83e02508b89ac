/*
 * Declares an empty data-access class with only a parameterless constructor.
 */
namespace DataProvider
{
    public class DropDownDal
    {
        public DropDownDal()
        {
        }
    }
}
