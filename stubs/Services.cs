// Stand-ins for the Firebase Analytics service and for the ads and leaderboard plugins: they report
// themselves ready, and record and print every call they are given. Nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }
        public static Task<DependencyStatus> FixDependenciesAsync() { return Task.FromResult(CheckDependencies()); }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string UserPropertySignUpMethod = "sign_up_method";
        // Every event logged, as "Name" or "Name param=value".
        public static readonly List<string> Events = new List<string>();

        /// <summary>
        /// These three ignore their arguments here: collection cannot be switched off and no user
        /// property or ID is kept, whereas Firebase Analytics applies each of them to later events.
        /// </summary>
        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
        public static void SetUserProperty(string name, string property) { }
        public static void SetUserId(string id) { }

        public static void LogEvent(string name) { Record(name); }
        public static void LogEvent(string name, string parameter, string value) { Record(name + " " + parameter + "=" + value); }
        public static void LogEvent(string name, string parameter, int value) { Record(name + " " + parameter + "=" + value); }

        static void Record(string entry)
        {
            Events.Add(entry);
            Console.WriteLine("[analytics] " + entry);
        }
    }
}

namespace Plugin
{
    public class AdmobController
    {
        public static AdmobController instance = new AdmobController();
        public int interstitialCount;

        public void showInterstitialWithCount()
        {
            interstitialCount++;
            Console.WriteLine("[ads] interstitial count " + interstitialCount);
        }
    }

    public class GameServiceController
    {
        public static GameServiceController instance = new GameServiceController();
        public readonly List<int> reportedScores = new List<int>();

        public void ReportScore(int score)
        {
            reportedScores.Add(score);
            Console.WriteLine("[leaderboard] score " + score);
        }
    }
}
