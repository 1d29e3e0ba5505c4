// Copies of 009's enums that Result and LoadConfig use (same names and values: they travel as JSON
// numbers), and the re-screenshot delegate of ReShotForm.
using System.Collections.Generic;

namespace Galrarix.WinForm.BomTool
{
    /// <summary>
    /// Handles OK in ReShotForm with the chosen view tags; true closes the dialog.
    /// </summary>
    public delegate bool ReScreenShotEventHandler(List<string> props);

    public enum DisplayStyle
    {
        ShadeWithEdge = 1,
        Shade = 2,
        HiddenLineVisible = 3,
        HiddenLineRemoved = 4,
        WireFrame = 5,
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
        ErrorResult = -1,
    }

    public enum Unit
    {
        Meter = 1,
        MilliMeter = 2,
    }
}
