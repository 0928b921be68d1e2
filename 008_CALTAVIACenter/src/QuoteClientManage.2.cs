/*
 * Declares an empty public class that holds no state and defines no behavior.
 */
namespace CALTAVIA.Center
{
    public class QuoteClientManage
    {
    }
}
