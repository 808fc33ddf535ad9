/*
 * Shares a fixed feed post to Facebook and logs the player in first when needed. Start stores this
 * instance in the static fbTemp and begins SDK initialisation. CallFBLogin either posts at once or
 * requests login, and LoginCallback posts only after a successful login. The feed result reaches
 * Callback, which parses its JSON text and, when it holds a "request" key, awards 120 gold in
 * PlayerPrefs and asks the Menu object to refresh.
 */
using UnityEngine;
using System.Collections.Generic;


public class FbShare : MonoBehaviour
{
    /// <summary>
    /// This is set in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static FbShare fbTemp;

    bool isInit = false;

    public string ApiQuery = string.Empty;
    string FeedToId = string.Empty;
    string FeedLink = string.Empty;
    string FeedLinkName = string.Empty;
    string FeedLinkCaption = string.Empty;
    string FeedLinkDescription = string.Empty;
    string FeedPicture = string.Empty;
    string FeedMediaSource = string.Empty;
    string FeedActionName = string.Empty;
    string FeedActionLink = string.Empty;
    string FeedReference = string.Empty;
    bool IncludeFeedProperties = false;
    Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();
    Texture2D lastResponseTexture;
    string status = "Ready";
    string lastResponse = string.Empty;
    public GUIStyle textStyle = new GUIStyle();
    void CallFBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }
    void OnInitComplete()
    {
        isInit = true;
    }
    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("ISShowingGame? " + isGameShown);
    }
    public void CallFBLogin()
    {
        if (!FB.IsLoggedIn)
        {
            // This asks for both email and publish permissions, and LoginCallback posts the feed
            // only if the player ends up logged in.
            FB.Login("email,publish_actions", LoginCallback);
        }
        else
        {
            CallFBFeed();
        }
    }
    void LoginCallback(FBResult result)
    {
        // An error is checked first, and a result with no error where the player is still not
        // logged in counts as the player cancelling.
        if (result.Error != null)
        {
            lastResponse = "Error Response:\n" + result.Error;
        }
        else if (!FB.IsLoggedIn)
        {
            lastResponse = "Login Cancelled By Player";
        }
        else
        {
            lastResponse = "Login was Successful";
            CallFBFeed();
        }
    }
    void CallFBLogout()
    {
        FB.Logout();
    }
    void CallFBFeed()
    {
        FB.Feed(string.Empty, "https://play.google.com/store/apps/details?id=com.galrotor.hangman", "Hangman", "Best Hangman Game", "Play The Latest Rope Game", "https://media.hangman.example/hangman.jpg", string.Empty, string.Empty, string.Empty, string.Empty, null, Callback);
    }

    void LogCallback(FBResult response)
    {
        Debug.Log(response.Text);
    }
    void Start()
    {
        fbTemp = this;
        CallFBInit();
    }
    void Awake()
    {
        textStyle.alignment = TextAnchor.UpperLeft;
        textStyle.wordWrap = true;
        textStyle.padding = new RectOffset(10, 10, 10, 10);
        textStyle.stretchHeight = true;
        textStyle.stretchWidth = false;
        FeedProperties.Add("key1", new string[] { "valueString1" });
        FeedProperties.Add("key2", new string[] { "valueString2", "http://www.facebook.com" });
    }
    void ShareFB()
    {
        CallFBLogin();
    }
    void Callback(FBResult result)
    {
        Debug.Log(result + " facebook Call Back");

        if (result != null)
        {
            // The text must be a JSON object; any other JSON or invalid text gives null and the
            // callback exits.
            var responseObject = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            if (responseObject == null)
            {
                return;
            }
            object obj = 0;
            // The "cancelled" key is checked before "request", so a cancelled share never grants
            // gold.
            if (responseObject.TryGetValue("cancelled", out obj))
            {
                Debug.Log("Request cancelled");
            }
            else if (responseObject.TryGetValue("request", out obj))
            {
                // GetInt returns 0 when the key is absent, so the first share stores 120 and each
                // later one adds 120 more.
                PlayerPrefs.SetInt("NoOfGold", PlayerPrefs.GetInt("NoOfGold") + 120);
                // The Menu object may not exist in the current scene, and it is looked up again to
                // send the message.
                if(GameObject.Find("Menu") )
                {
                    GameObject.Find("Menu").SendMessage("UpdateStuff");
                }
                Debug.Log("Request sent");
            }
        }

    }
}
