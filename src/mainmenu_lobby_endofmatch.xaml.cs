/*
 * Plays the end-of-match slides on a three-second timer, with tab as the slide index. Tab 0 shows
 * the win or loss banner; on an official server, tabs 1 and 2 add the XP slide and then the rating
 * or tournament slide before the page finishes. Finishing sets a ten-second interval, and the next
 * tick stops the timer and aborts matchmaking unless this is an official tournament match on an
 * official server.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FLI_Main;
using FLI_Main.Controls;
using NUI2LIB;

namespace nthsim2
{
	public partial class mainmenu_lobby_endofmatch : Page
	{
		private DispatcherTimer tmr_slides = new DispatcherTimer();

		private int tab;

		private bool fin;

		public mainmenu_lobby_endofmatch(bool IsWin)
		{
			InitializeComponent();
			GameAPI.r_sMenuState = "eom";
			tmr_slides.Interval = TimeSpan.FromSeconds(3.0);
			tmr_slides.Tick += delegate
			{
				// There is no return here, so the rest of this tick still runs after the stop;
				// since tab is past 0, it only sets fin and the interval again.
				if (fin)
				{
					tmr_slides.Stop();
					if (!GameAPI.r_bIsOfficialDS || !GameAPI.r_bIsOfficialTournamentMode)
					{
						GameAPI.RegisterGameEvent("abort_matchmaking");
					}
				}
				if (tab == 0)
				{
					if (IsWin)
					{
						eom_win.Visibility = Visibility.Visible;
					}
					else
					{
						eom_loss.Visibility = Visibility.Visible;
					}
					tab = 1;
					return;
				}
				// Off official servers the page finishes right after the banner: ticks at 3 s and
				// 6 s, then the stop about 10 s later.
				if (!GameAPI.r_bIsOfficialDS || tab == 3)
				{
					fin = true;
					tmr_slides.Interval = TimeSpan.FromSeconds(10.0);
					return;
				}
				switch (tab)
				{
				case 1:
					{
						Storyboard storyboard;
						// The bar starts at the XP value read before the XP event is registered,
						// and the storyboard animates from there.
						loading_bar_current.Width = GameAPI.r_dUserXP;
						if (IsWin)
						{
							GameAPI.RegisterGameEvent("gc_addxp_win");
							storyboard = (Storyboard)FindResource("LoadXP_win");
						}
						else
						{
							GameAPI.RegisterGameEvent("gc_addxp_loss");
							storyboard = (Storyboard)FindResource("LoadXP_loss");
						}
						loading_bar_current.Visibility = Visibility.Visible;
						loading_bar_new.Visibility = Visibility.Visible;
						eom_xp.Visibility = Visibility.Visible;
						storyboard.Begin();
						tab = 2;
						break;
					}
				case 2:
					// The tournament result replaces the rating slide; the page then stays on it.
					if (GameAPI.r_bIsOfficialTournamentMode)
					{
						eom_trnmt.Visibility = Visibility.Visible;
						eom_trnmt_lower.Visibility = Visibility.Visible;
						// Deleting the marker file clears the tournament state for the next
						// launch, which checks for it at startup.
						File.Delete("C:\\RENVIMEX\\PLATFORM\\nthsim\\config\\reg\\H_USER\\SAVES\\USERTRNMT.PLT_RG");
						tab = 3;
					}
					else
					{
						if (IsWin)
						{
							GameAPI.RegisterGameEvent("gc_manage_elo_win");
							l_Elo.Content = GameAPI.r_dUserElo.ToString();
							el_Plus.Visibility = Visibility.Visible;
						}
						else
						{
							GameAPI.RegisterGameEvent("gc_manage_elo_loss");
							l_Elo.Content = GameAPI.r_dUserElo.ToString();
							el_Minus.Visibility = Visibility.Visible;
						}
						eom_elo.Visibility = Visibility.Visible;
						tab = 3;
					}
					break;
				}
			};
			tmr_slides.Start();
		}
	}
}
