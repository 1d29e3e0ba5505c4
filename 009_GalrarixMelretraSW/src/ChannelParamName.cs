/*
 * Holds sixteen constant parameter-name strings; each value ends in a colon and mostly repeats its
 * member name, so match on the string value rather than the identifier.
 */
namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// 通道参数名称
    /// </summary>
    public static class ChannelParamName
    {
        public const string RewardTool = "RewardTool:";
        /// <summary>
        /// The value inserts MD, so it differs from the member name; MountMaterialLib below does
        /// the same.
        /// </summary>
        public const string MountFileTemplate = "MountMDFileTemplate:";
        public const string MountMaterialLib = "MountMDMaterialLib:";
        public const string MountHJLKLib = "MountHJLKLib:";
        public const string RefreshMenu = "RefreshMenu:";
        public const string DriveModel = "DriveModel:";
        public const string DriveStep = "DriveStep:";
        public const string SetModelSuppressState = "SetModelSuppressState:";
        public const string CloseModel = "CloseModel:";
        public const string OpenDrawingStart = "OpenDrawingStart:";
        public const string OpenDrawingEnd = "OpenDrawingEnd:";
        public const string SetReadOnlyState = "SetReadOnlyState:";
        public const string CloseDrawing = "CloseDrawing:";
        public const string CheckIn = "CheckIn:";
        public const string CheckOut = "CheckOut:";
        /// <summary>
        /// The value ends in Channel: instead of repeating the member name exactly.
        /// </summary>
        public const string PropWrite = "PropWriteChannel:";
    }
}
