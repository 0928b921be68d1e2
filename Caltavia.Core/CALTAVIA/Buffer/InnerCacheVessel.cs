/*
 * A process-local vessel of shared instances (CommonHelper.cacheInstance); nothing is kept in it yet.
 */
namespace CALTAVIA.Buffer
{
    public class InnerCacheVessel
    {
    }
}
