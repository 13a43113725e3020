/*
 * Runs a five-minute match clock on a one-second timer and shows it in the HUD. Reaching zero
 * registers a win, and a click on the grid registers a loss; both stop the clock.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace nthsim2
{
	public partial class mainmenu_playfield : Page
	{
		private int _g_mins = 5;

		private int _g_secs;

		private DispatcherTimer tmr_matchtime = new DispatcherTimer();

		public mainmenu_playfield(bool IsOfficialDS)
		{
			InitializeComponent();
			if (IsOfficialDS)
			{
				GameAPI.r_sMenuState = "inofficialgame";
			}
			else
			{
				GameAPI.r_sMenuState = "ingame";
			}
			tmr_matchtime.Interval = System.TimeSpan.FromSeconds(1.0);
			tmr_matchtime.Tick += delegate
			{
				// This is checked before the decrement, so the clock turns red from 0:09; at 0:00
				// the tick returns before the label is updated.
				if (_g_secs == 10 && _g_mins == 0)
				{
					l_hudTimer.Foreground = new SolidColorBrush(Colors.Red);
				}
				if (_g_secs == 0 && _g_mins == 0)
				{
					// The event uses GameAPI's official-server flag, not the constructor argument,
					// which only picks the menu state.
					if (GameAPI.r_bIsOfficialDS)
					{
						GameAPI.RegisterGameEvent("register_win_official");
					}
					else
					{
						GameAPI.RegisterGameEvent("register_win");
					}
					tmr_matchtime.Stop();
					return;
				}
				else if (_g_secs == 0)
				{
					_g_mins--;
					_g_secs = 59;
				}
				else
				{
					_g_secs--;
				}
				if (_g_secs >= 10)
				{
					l_hudTimer.Content = $"{_g_mins}:{_g_secs}";
				}
				else
				{
					l_hudTimer.Content = $"{_g_mins}:0{_g_secs}";
				}
			};
			tmr_matchtime.Start();
		}

		private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (GameAPI.r_bIsOfficialDS)
			{
				GameAPI.RegisterGameEvent("register_loss_official");
			}
			else
			{
				GameAPI.RegisterGameEvent("register_loss");
			}
			tmr_matchtime.Stop();
		}
	}
}
