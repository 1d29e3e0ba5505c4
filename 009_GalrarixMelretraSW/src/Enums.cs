/*
 * Declares the namespace's enums and one callback delegate; every member has an explicit number,
 * so reordering members keeps their values.
 */
namespace Galrarix.Melretra.SW
{
    public enum DimensionParamType
    {
        Dimension = 0,
        OnFeature = 1,
        OffFeature = 2,
        Operative = 3,
        ConfigSel = 4,
        ConfigName = 5,
    }

    /// <summary>
    /// Numbering starts at 1 here and in most enums below, so an unset field, 0, matches no named
    /// member.
    /// </summary>
    public enum DisplayStyle
    {
        ShadeWithEdge = 1,
        Shade = 2,
        HiddenLineVisible = 3,
        HiddenLineRemoved = 4,
        WireFrame = 5,
    }

    public enum DrawingPropKind
    {
        None = 0,
        Config = 1,
        Custom = 2,
    }

    internal enum FixedFuncName
    {
        checkin = 0,
        checkout = 1,
        prodlib = 2,
        pluginlib = 3,
        standardlib = 4,
        more = 5,
        manage = 6,
    }

    /// <summary>
    /// Callbacks receive one object argument, which handlers cast to the type they expect.
    /// </summary>
    public delegate void ListenCallbackHander(object arg);

    public enum MenuTypeEnum
    {
        button = 1,
        group = 2,
        speator = 3,
    }

    public enum PropType
    {
        Custom = 1,
        ConfigurationSpecific = 2,
    }

    public enum ReadPropType
    {
        List = 1,
        Custom = 2,
        ConfigurationSpecific = 3,
        Both = 4,
    }

    public enum ResultType
    {
        InitResult = 1,
        OpenResult = 2,
        FinishResult = 3,
        StartResult = 4,
        ScreenShotResult = 5,
        /// <summary>
        /// ErrorResult alone is negative, so a sign check separates it from the other results.
        /// </summary>
        ErrorResult = -1,
    }

    public enum Unit
    {
        Meter = 1,
        MilliMeter = 2,
    }
}
