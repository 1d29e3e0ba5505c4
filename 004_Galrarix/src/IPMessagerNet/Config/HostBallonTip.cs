/*
 * Three balloon tip settings, None, All and Special, coded 0 to 2.
 */
namespace IPMessagerNet.Config
{
    public enum HostBallonTip
    {
        None = 0,
        All = 1,
        Special = 2
    }
}
