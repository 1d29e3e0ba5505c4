/*
 * Service lifecycle states with explicit codes; Unload (4) is declared after UnInitialized (5), so
 * declaration order is not numeric order.
 */
namespace FSLib.IPMessager.Services
{
    public enum ServiceState
    {
        NotInstalled = 0,
        Running = 1,
        Disabled = 2,
        LoadingError = 3,
        UnInitialized = 5,
        Unload = 4,
        TypeLoaded = 6
    }
}
