// A plain stand-in for the InAppBrowser plug-in (an in-app web view), not the plug-in: it prints
// the page it would open, with its display options, and that its cache is cleared.
public static class InAppBrowser
{
    public class DisplayOptions
    {
        public bool displayURLAsPageTitle;
        public string backButtonText, barBackgroundColor, textColor;
    }

    public static void OpenURL(string url, DisplayOptions o) =>
        System.Console.WriteLine($"[in-app browser] {url} (URL as title: {o.displayURLAsPageTitle}, back: {o.backButtonText}, bar: {o.barBackgroundColor}, text: {o.textColor})");

    public static void ClearCache() => System.Console.WriteLine("[in-app browser] cache cleared");
}
