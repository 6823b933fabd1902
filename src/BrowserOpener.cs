using UnityEngine;

public class BrowserOpener : MonoBehaviour //each button to open the browser 2.0 should have this script attached
{
    /// <summary>
    /// Each button sets its own page in the Inspector, and the serialized value there overrides
    /// this default.
    /// </summary>
    public string pageToOpen = "http://forum.example/game/";

    /// <summary>
    /// Wire this to the button's click event; pageToOpen is read at click time.
    /// </summary>
    public void OnButtonClicked()
    {
        InAppBrowser.DisplayOptions displayOptions = new InAppBrowser.DisplayOptions();
        displayOptions.displayURLAsPageTitle = true; //show the URL as the page title
        displayOptions.backButtonText = "BACK"; //set the text on the Back button
        displayOptions.barBackgroundColor = "#000000"; //use hex-color to customize the bar's color
        displayOptions.textColor = "#CCCCCC"; //use hex-color to customize the text color

        InAppBrowser.OpenURL(pageToOpen, displayOptions); //call the method that opens the browser
    }

    public void OnClearCacheClicked()
    {
        InAppBrowser.ClearCache();
    }
}
