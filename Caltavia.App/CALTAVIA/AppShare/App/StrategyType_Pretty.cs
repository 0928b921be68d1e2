/*
 * Pairs an integer strategy type with its display name.
 */
namespace CALTAVIA.AppShare.App
{
    public class StrategyType_Pretty
    {
        public int Type { get; set; }
        public string Name { get; set; }
    }
}
