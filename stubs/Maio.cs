// Stand-in for the maio reward-video SDK (net.maio.api). There is no video to show here: Start
// raises OnInitialized, CanShow() is false and Show does nothing.
using System;

namespace net.maio.api
{
    public static class Maio
    {
        public enum FailReason { NotExistZone, NotReady, ClosedByUser }

        public static event Action OnInitialized;
        public static event Action<string, bool> OnChangedCanShow;
        public static event Action<string> OnStartAd;
        public static event Action<string, int, bool, string> OnFinishedAd;
        public static event Action<string> OnClickedAd;
        public static event Action<string> OnClosedAd;
        public static event Action<string, FailReason> OnFailed;

        public static void Start(string mediaId)
        {
            Console.WriteLine("Maio: start");
            if (OnInitialized != null) OnInitialized();
        }

        public static bool CanShow()
        {
            Console.WriteLine("Maio: can show? no");
            return false;
        }

        public static void Show() { Console.WriteLine("Maio: show"); }
    }
}
