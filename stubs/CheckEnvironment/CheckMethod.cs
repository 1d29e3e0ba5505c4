// Stand-in for the licence service's check (CheckEnvironment.CheckMethod): the licence server
// cannot be had here, so the check always refuses. Nothing lets it pass.
namespace CheckEnvironment
{
    public class CheckMethod
    {
        public bool CheckData()
        {
            return false;
        }
    }
}
