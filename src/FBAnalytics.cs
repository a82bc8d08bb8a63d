/*
 * Wraps Firebase Analytics in a singleton. At Start it checks Firebase's dependencies, tries an
 * async fix when they are not available, and initializes analytics once they are. The other public
 * methods each log one named event, some with a single parameter.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

public class FBAnalytics : SingletonTemplate<FBAnalytics>
{

    /// <summary>
    /// Starts as UnavailableOther, so the status reads as not available until Start has checked it.
    /// </summary>
    DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
 
    void Start()
    {
        dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus != DependencyStatus.Available) {
            // After the async fix this continuation checks again. It initializes only on Available
            // and otherwise logs the status as an error.
            FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus == DependencyStatus.Available) {
                    InitializeFirebase();
                } else {
                    Debug.LogError(
                        "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        } else {
            InitializeFirebase();
        }
    }
 
    /// <summary>
    /// Turns on data collection, then sets a sign-up-method user property and a fixed user id.
    /// </summary>
    void InitializeFirebase() {
        Debug.Log("Enabling data collection.");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
 
        Debug.Log("Set user properties.");
        FirebaseAnalytics.SetUserProperty(
          FirebaseAnalytics.UserPropertySignUpMethod,
          "Google");
        FirebaseAnalytics.SetUserId("lorralin");
    }
    public void OnGameOver(int score)
    {
        FirebaseAnalytics.LogEvent("GameOver","score",score);
    }
    public void OnGameOver2P()
    {
        FirebaseAnalytics.LogEvent("GameOver2P");
    }
    public void OnPlay(string gameMode)
    {
        FirebaseAnalytics.LogEvent("Play","mode",gameMode);
    }
    public void OnLevelCompleted(int level)
    {
        // The level is sent as a string, while OnGameOver sends the score as an int parameter.
        FirebaseAnalytics.LogEvent("LevelCompleted","level",level.ToString());
    }
    public void OnClickButton(string btnName)
    {
        FirebaseAnalytics.LogEvent("ClickButton","button",btnName);
    }
    public void OnClickRateUs(string btnName)
    {
        FirebaseAnalytics.LogEvent("RateUs","button",btnName);

    }
    public void OnClickPromotion(string btnName)
    {
        FirebaseAnalytics.LogEvent("Promotion","button",btnName);

    }

    public void BuyNoAds()
    {
        FirebaseAnalytics.LogEvent("BuyNoAds");

    }
    public void RestoreIAP()
    {
        FirebaseAnalytics.LogEvent("RestoreIAP");

    }
    public void WatchVideoAds()
    {
        FirebaseAnalytics.LogEvent("WatchVideoAds");
    }
    public void OnBuyEvent(string eventName,string itemName)
    {
        // Shop elements use this with their own event names and the item type's name as the item
        // value.
        FirebaseAnalytics.LogEvent(eventName,"item",itemName);

    }
}
