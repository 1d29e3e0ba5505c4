namespace Uninstaller
{
    /// <summary>
    /// States of the uninstall wizard; ucMain shows the page of each.
    /// </summary>
    public enum UnInstallState
    {
        Start,
        Doing,
        Success,
        Error
    }
}
