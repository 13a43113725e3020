using FLI_Main.Controls;
using System;
using System.IO;
using System.Windows.Input;
using System.Windows.Media.Animation;
namespace nthsim2
{
    public partial class mainmenu_devmenu : System.Windows.Controls.Page
    {
        public class Panel : System.Windows.Controls.Grid
        {
            public string id { get; set; }
        }

        public mainmenu_devmenu()
        {
            InitializeComponent();
            // The tournament name key is built from this file's raw contents. Without the file
            // the page opens with no tournament name.
            if (File.Exists("C:\\RENVIMEX\\PLATFORM\\nthsim\\config\\reg\\H_USER\\SAVES\\USERTRNMT.PLT_RG"))
            {
                string tournamentId = File.ReadAllText("C:\\RENVIMEX\\PLATFORM\\nthsim\\config\\reg\\H_USER\\SAVES\\USERTRNMT.PLT_RG");
                lbl_trnmtname.text = "#trnmtname_" + tournamentId;
            }
            Animate("main_start");
        }

        private void accept_t_btn_MouseEnter(object sender, MouseEventArgs e)
        {
            Animate("abtn_enter");
        }

        private void accept_t_btn_MouseLeave(object sender, MouseEventArgs e)
        {
            Animate("abtn_leave");
        }

        private void accept_t_btn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Animate("abtn_down");
        }

        private bool connecting;

        private void accept_t_btn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Animate("abtn_up");
            Storyboard sb = ((Storyboard)this.FindResource("main_end"));
            // The connect event fires only when the closing animation finishes. The handler is
            // added on the first button release only, so repeated clicks raise the event once.
            if (!connecting)
            {
                connecting = true;
                sb.Completed += (o, args) =>
                {
                    GameAPI.RegisterGameEvent("connect_to_reserved_ds_t");
                };
            }
            sb.Begin();
        }

        /// <summary>
        /// A missing or broken storyboard resource is logged through GameAPI.Msg instead of
        /// crashing the page.
        /// </summary>
        private void Animate(string name)
        {
            try
            {
                ((Storyboard)this.FindResource(name)).Begin();
            }
            catch (Exception e)
            {
                GameAPI.Msg(new string[] { "[FLI]", "[FLI]:[AnimationSystem]\t*** MARKUP ERROR: " + e.Message, "[FLI]" });
            }
        }
    }
}
