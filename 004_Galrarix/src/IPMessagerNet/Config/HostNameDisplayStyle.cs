/*
 * Chooses memo only, memo before name, or name only, coded 0 to 2.
 */
namespace IPMessagerNet.Config
{
    public enum HostNameDisplayStyle
    {
        MemoOnly = 0,
        MemoBeforeName = 1,
        NameOnly = 2
    }
}
