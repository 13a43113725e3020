/*
 * Plays a loading animation for either an official server or a listen server, and raises the
 * matching match-begin game event when the animation completes. The constructor also records the
 * menu state and the server kind in GameAPI and passes a block of connection lines to GameAPI.Msg.
 */
using System.Windows.Media.Animation;

namespace nthsim2
{
    public partial class mainmenu_loadingscreen : System.Windows.Controls.Page
    {
        public mainmenu_loadingscreen(bool IsOfficialDS)
        {
            InitializeComponent();
            GameAPI.r_sMenuState = "loadingscreen";
            GameAPI.r_bIsOfficialDS = IsOfficialDS;
            if (IsOfficialDS)
            {
                Storyboard sb = ((Storyboard)this.FindResource("sb_loading_official"));
                // The Completed handler is attached before Begin, so it is in place when the
                // animation ends.
                sb.Completed += (s, e) =>
                {
                    GameAPI.RegisterGameEvent("match_begin_remote");
                };
                // The official server number is random from 1 to 8, because Random.Next excludes
                // its upper bound, and it is drawn again each time this page is built.
                GameAPI.Msg(new string[] {
                    "[Networking] Connected",
                    "[Networking] ", 
                    $"[Networking] \tServer Number: {(new System.Random().Next(1, 9))}",
                    "[Networking] ",
                    "[Networking] Ping:\t[hidden]",
                    "[Networking] Location:\tEU",
                    "[Networking] Server:\tOfficial",
                    "[Matchmaking] Server is atached to matchmaking system:",
                    "[Matchmaking] ------------------------------------------",
                    "[Matchmaking] Region Primary Pool:\tEU, US, AF",
                    "[Matchmaking] Region Excluding Pool:\tCN" });
                sb.Begin();
            }
            else
            {
                Storyboard sb = ((Storyboard)this.FindResource("sb_loading_listen"));
                sb.Completed += (s, e) =>
                {
                    GameAPI.RegisterGameEvent("match_begin_local");
                };
                sb.Begin();
                GameAPI.Msg(new string[] {
                    "[Networking] Connected",
                    "[Networking] ",
                    "[Networking] \tServer Number: 0",
                    "[Networking] ",
                    "[Networking] Ping:\t0ms",
                    "[Networking] Location:\tLAN",
                    "[Networking] Server:\tListen",
                    "[Matchmaking] Server is not atached to matchmaking system" });
            }
        }
    }
}
