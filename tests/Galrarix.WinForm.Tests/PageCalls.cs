using Galrarix.WinForm;
using Newtonsoft.Json;

/// <summary>What a page does with a window of the stand-in browser; compiled into sytabex.Tests too.</summary>
static class PageCalls
{
    /// <summary>A page's call of objectName.function(args...).</summary>
    public static object Js(this BaseBrowser browser, string objectName, string function, params object[] args)
        => browser.GlobalObject.Call(objectName, function, JsonConvert.SerializeObject(args));

    public static string[] Scripts(this BaseBrowser browser) => browser.WebBrowser.Scripts;
}
