/*
 * Builds the main menu page from GameAPI state. The constructor records the menu state, then shows
 * or hides the alert, the play buttons, the developer button and the license panel according to
 * client, queue, tournament and profile flags, and fills the rating, level and XP labels. Later
 * checks run after earlier ones and can override them, so the alert and license texts reflect the
 * last condition that matched. Clicks on the named nav grids become GameAPI game events, and
 * hovering plays a shared show or hide storyboard on each button's own highlight element.
 */
using FLI_Main.Controls;
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Animation;
using PRFDB;
namespace nthsim2
{
    public partial class mainmenu : System.Windows.Controls.Page
    {

        public mainmenu()
        {
            // Set before InitializeComponent, so the menu state is already mainmenu while the
            // markup loads.
            GameAPI.r_sMenuState = "mainmenu";
            InitializeComponent();
            if (!GameAPI.r_bClientUpToDate)
            {
                // An out-of-date client shows the alert panel and hides the logo and the info
                // button.
                this.MainMenuAlert_NeedUpdate.Visibility = System.Windows.Visibility.Visible;
                this.l_Logo.Visibility = System.Windows.Visibility.Hidden;
                this.btn_info.Visibility = System.Windows.Visibility.Hidden;
            }
            if (!GameAPI.r_bCanQueue)
            {
                this.btn_offgame.Visibility = System.Windows.Visibility.Hidden;
            }
            // Stats are copied once here; a click on btn_info copies them again to show newer
            // values.
            this.l_Elo.Content = GameAPI.r_dUserElo;
            this.l_Level.Content = GameAPI.r_dUserLevel;
            this.l_XP.Content = GameAPI.r_dUserXP;
            if (GameAPI.r_bIsEasterEggActivated)
            {
                fthcoin.src = "file://nthsim/resources/fli/images/top-secret.png";
            }

            // Any one of the three command-line flags shows the developer button. Contains on the
            // argument array compares whole strings, so each flag must match exactly.
            if (Environment.GetCommandLineArgs().Contains("-RENVIMEX") || Environment.GetCommandLineArgs().Contains("-dev") || Environment.GetCommandLineArgs().Contains("--enabledevui"))
            {
                this.devuibtn.Visibility = System.Windows.Visibility.Visible;
            }
            if (GameAPI.r_bIsOfficialTournamentMode)
            {
                this.lbl_offgame.text = "#mainmenu_nav_play_official_tournament";
            }
            // The tournament alert reuses the update alert panel and its label; in active
            // tournament mode the info and listen buttons are hidden as well.
            if (GameAPI.r_bClientUpToDate && GameAPI.r_bIsOfficialTournament)
            {
                if (GameAPI.r_bIsOfficialTournamentMode)
                {
                    this.btn_info.Visibility = System.Windows.Visibility.Hidden;
                    this.btn_listengame.Visibility = System.Windows.Visibility.Hidden;
                    this.lbl_alert.text = "#mainmenu_alert_tourn_mode";
                }
                else
                {
                    this.lbl_alert.text = "#mainmenu_alert_tourn_mode_expected";
                }
                this.MainMenuAlert_NeedUpdate.Visibility = System.Windows.Visibility.Visible;
            }

            // If the app ID is not owned, the nav buttons are replaced by the license panel.
            if (!ProfilesDB.CheckAppIDOwned("320"))
            {
                this.btn_container.Visibility = System.Windows.Visibility.Hidden;
                this.pan_nolic.Visibility = System.Windows.Visibility.Visible;
            }
            // Runs after the ownership check, so for a banned user the panel shows the ban message
            // whatever the ownership result was.
            if (ProfilesDB.GetLoginedUser().IsBanned)
            {
                this.btn_container.Visibility = System.Windows.Visibility.Hidden;
                this.pan_nolic.Visibility = System.Windows.Visibility.Visible;
                this.l_nolic.text = "#license_user_banned";

            }
        }
        private void navbutton_click(object sender, MouseButtonEventArgs e)
        {
            // Dispatch goes by the sender Grid's Name, so an element whose name is not listed here
            // does nothing.
            switch (((System.Windows.Controls.Grid)sender).Name)
            {
                case "btn_info":
                    this.l_Elo.Content = GameAPI.r_dUserElo;
                    this.l_Level.Content = GameAPI.r_dUserLevel;
                    this.l_XP.Content = GameAPI.r_dUserXP;
                    break;
                case "btn_offgame":
                    GameAPI.RegisterGameEvent("start_queue");
                    break;
                case "btn_listengame":
                    GameAPI.RegisterGameEvent("start_match_local");
                    break;
                case "btn_quitgame":
                    GameAPI.RegisterGameEvent("quit_game");
                    break;
            }

        }
        private void navbtn_mouse(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The same anim_show storyboard starts on a different target for each button, so one
            // resource serves all four highlights.
            switch (((System.Windows.Controls.Grid)sender).Name)
            {
                case "btn_info":
                    ((Storyboard)this.FindResource("anim_show")).Begin(this.af_info);
                    break;
                case "btn_offgame":
                    ((Storyboard)this.FindResource("anim_show")).Begin(this.af_off);
                    break;
                case "btn_listengame":
                    ((Storyboard)this.FindResource("anim_show")).Begin(this.af_listen);
                    break;
                case "btn_quitgame":
                    ((Storyboard)this.FindResource("anim_show")).Begin(this.af_quit);
                    break;
            }

        }

        private void navbtn_lvmouse(object sender, System.Windows.Input.MouseEventArgs e)
        {
            switch (((System.Windows.Controls.Grid)sender).Name)
            {
                case "btn_info":
                    ((Storyboard)this.FindResource("anim_hide")).Begin(this.af_info);
                    break;
                case "btn_offgame":
                    ((Storyboard)this.FindResource("anim_hide")).Begin(this.af_off);
                    break;
                case "btn_listengame":
                    ((Storyboard)this.FindResource("anim_hide")).Begin(this.af_listen);
                    break;
                case "btn_quitgame":
                    ((Storyboard)this.FindResource("anim_hide")).Begin(this.af_quit);
                    break;
            }

        }

        private void Button_Clicked(object sender, System.Windows.RoutedEventArgs e)
        {
            GameAPI.RegisterGameEvent("nav_dev");
        }
    }
}
