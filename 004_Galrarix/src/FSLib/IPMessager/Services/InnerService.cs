/*
 * Enum of four built-in services with fixed codes 0 through 3.
 */
namespace FSLib.IPMessager.Services
{
    public enum InnerService
    {
        BlackListBlocker = 0,
        RSAEncryptionComponent = 1,
        RemoveLoopBackMessage = 2,
        MessageFilterService = 3
    }
}
