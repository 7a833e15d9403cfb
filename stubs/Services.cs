// Stand-ins for Unity's Social API, Advertisements and Analytics, and for the Google Play Games plug-in:
// not them. Nothing leaves this machine: sign-in succeeds as a local player on the next frame, reports are
// kept for the run and printed, the rewarded video "plays" at once and the analytics events are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            // Sign-in is asynchronous: it completes on the next frame, then calls back.
            readonly List<Action<bool>> _waiting = new List<Action<bool>>();

            public bool authenticated { get; set; }
            public string userName { get { return "LocalPlayer"; } }

            public void Authenticate(Action<bool> callback)
            {
                if (authenticated) callback?.Invoke(true);
                else _waiting.Add(callback);
            }

            internal void Complete()
            {
                if (_waiting.Count == 0) return;
                Console.WriteLine("Social: signed in as " + userName);
                authenticated = true;
                var waiting = _waiting.ToArray();
                _waiting.Clear();
                // Every waiting sign-in succeeds in this stub; the real Social API can call back
                // false, which GlobalLeaderBoard turns into its sign-in failure message.
                foreach (var callback in waiting) callback?.Invoke(true);
            }
        }

        sealed class Score : IScore
        {
            public long value { get; set; }
        }

        static LocalUser _user = new LocalUser();
        static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
        static readonly Dictionary<string, double> _achievements = new Dictionary<string, double>();

        internal static void Reset()
        {
            _user = new LocalUser();
            _scores.Clear();
            _achievements.Clear();
        }

        internal static void Frame() { _user.Complete(); }

        public static ILocalUser localUser { get { return _user; } }

        // A leaderboard keeps each player's best score; this one has the local player alone.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social: score " + score + " reported to " + board);
            if (!_scores.TryGetValue(board, out var best) || score > best) _scores[board] = score;
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!_achievements.TryGetValue(achievementID, out var kept) || kept != progress)
                Console.WriteLine("Social: achievement " + achievementID + " at " + progress.ToString(CultureInfo.InvariantCulture) + "%");
            _achievements[achievementID] = progress;
            callback?.Invoke(true);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            var scores = _scores.TryGetValue(leaderboardID, out var best)
                ? new IScore[] { new Score { value = best } }
                : new IScore[0];
            callback?.Invoke(scores);
        }

        public static void ShowAchievementsUI()
        {
            if (!_user.authenticated)
            {
                Console.WriteLine("Social: achievements not shown: no player signed in");
                return;
            }
            Console.WriteLine("Social: achievements: " + (_achievements.Count == 0 ? "none reported"
                : string.Join(", ", _achievements.Select(a => a.Key + " " + a.Value.ToString(CultureInfo.InvariantCulture) + "%"))));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts import this namespace; this game has one scene and loads no other.
    static class SceneManager { }
}

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate() { return Instance; }

        public bool IsAuthenticated() { return UnityEngine.Social.localUser.authenticated; }
    }
}

namespace GooglePlayGames.BasicApi
{
    // The scripts import this namespace; they call nothing in it.
    enum CommonStatusCodes { }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// Always true in this stub, while Unity Ads reports false until an ad for the placement
        /// has loaded, so OfferPopup always goes on to show the ad here.
        /// </summary>
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Advertisement: " + placementId + " played");
            // The result is always Finished and comes back at once; a real rewarded video can end
            // Skipped or Failed, and then OfferPopup grants no boost.
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(e => e.Key + ": " + e.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
