namespace Galrarix.Melretra.SW.BomCommand
{
    /// <summary>
    /// Values of ICommand.CommandType, as set by the command classes in SwProtocol.cs.
    /// </summary>
    public static class CommandType
    {
        public const int Init = 1;
        public const int Open = 2;
        public const int OpenSingle = 3;
        public const int LoadResource = 4;
        public const int WriteDrawSize = 5;
        public const int WriteProperties = 6;
        public const int ScreenShot = 7;
    }
}
