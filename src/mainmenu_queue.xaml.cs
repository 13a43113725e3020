/*
 * Simulates matchmaking with two one-second timers. The queue timer counts up the elapsed time,
 * moves the status text from connecting to searching to confirming, and at the random target
 * second shows the accept prompt and hands over to the accept timer. The accept timer counts down
 * 25 seconds; accepting leads to a connect event, while a timeout or the stop button registers an
 * abort. Status keys from q_stats are localized each time the label is redrawn.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FLI_Main;
using Localization = FLI_Main.Localization;
using FLI_Main.Controls;

namespace nthsim2
{
	public partial class mainmenu_queue : Page
	{
		private int _q_mins;

		private int _q_secs;

		/// <summary>
		/// Counts every queue tick without wrapping, so the searching message fires once, at the
		/// third second.
		/// </summary>
		private int _q_secs_abs;

		private int _q_total;

		private bool _isStartingCompleted;

		private Dictionary<string, string> q_stats = new Dictionary<string, string>
		{
			{
				"sConnectingToGc",
				"#queuestats_connecting_to_gc"
			},
			{
				"sSearching",
				"#queuestats_searching"
			},
			{
				"sConfirming",
				"#queuestats_confirming"
			},
			{
				"sWaitingForPlayer",
				"#queuestats_waiting"
			},
			{
				"sStartingMatch",
				"#queuestats_starting_match"
			}
		};

		private DispatcherTimer tmr_queue = new DispatcherTimer();

		private DispatcherTimer tmr_accept = new DispatcherTimer();

		private bool _isStarting;

		private bool _isAcceptVisible;

		private bool _hasPlayerAccepted;

		/// <summary>
		/// Seconds left to accept; it is decremented before the message, so the first tick reports
		/// 24.
		/// </summary>
		private int _a_total = 25;

		private string _q_statinfo = "#queuestats_connecting_to_gc";

		public mainmenu_queue()
		{
			GameAPI.r_sMenuState = "lobby";
			InitializeComponent();
			// The match is found once the second counter reaches this random value in 0 to 59.
			// Values below 3 make the confirming step fire before the search starts, and 0 is
			// hit only when the counter wraps after a minute.
			_q_total = new Random().Next(0, 60);
			// One match ID per queue, so the confirming and confirmed messages show the same ID.
			GameAPI.r_iMatchID = new Random().Next(100, 999);
			tmr_queue.Interval = TimeSpan.FromSeconds(1.0);
			tmr_accept.Interval = TimeSpan.FromSeconds(1.0);
			tmr_accept.Tick += delegate
			{
				if (!_hasPlayerAccepted)
				{
					_a_total--;
				}
				GameAPI.Msg("[Matchmaking] Reserved DS : Waiting for player (slot #2) " + _a_total + " seconds remaining.");
				q_stats.TryGetValue("sStartingMatch", out var startingMatch);
				// This is checked before the _isStarting block below, so after an accept the first
				// tick shows the starting text and the next tick connects and stops both timers.
				if (_isStartingCompleted)
				{
					GameAPI.RegisterGameEvent("connect_to_reserved_ds");
					tmr_accept.Stop();
					tmr_queue.Stop();
				}
				// Fires on the 25th tick without an accept; the label then keeps its last 0:01
				// text, because the countdown below skips zero.
				if (_a_total == 0 && !_hasPlayerAccepted)
				{
					GameAPI.Msg("[Matchmaking] Game was found, but player (slot #2) failed to accept it.");
					tmr_accept.Stop();
					tmr_queue.Stop();
					GameAPI.RegisterGameEvent("abort_matchmaking");
				}
				if (_isAcceptVisible)
				{
					q_stats.TryGetValue("sWaitingForPlayer", out var waitingForPlayer);
					_q_statinfo = waitingForPlayer;
				}
				if (_isStarting)
				{
					_q_statinfo = startingMatch;
					_isStartingCompleted = true;
					// Setting the counter to zero makes the countdown branch below skip, so the
					// starting text stays; the timeout branch cannot fire because the player has
					// accepted.
					_a_total = 0;
					l_sQueueStats.Content = Localization.GetLocalizationString(_q_statinfo) ?? "";
				}
				if (_a_total != 0)
				{
					if (_a_total >= 10)
					{
						l_sQueueStats.Content = $"0:{_a_total} {Localization.GetLocalizationString(_q_statinfo)}";
					}
					else
					{
						l_sQueueStats.Content = $"0:0{_a_total} {Localization.GetLocalizationString(_q_statinfo)}";
					}
				}
			};
			tmr_queue.Tick += delegate
			{
				// The counter wraps to the next minute after 59.
				if (_q_secs < 59)
				{
					_q_secs++;
				}
				else
				{
					_q_secs = 0;
					_q_mins++;
				}
				_q_secs_abs++;
				if (_q_secs_abs == 3)
				{
					GameAPI.Msg("[Matchmaking] Connected to GC. Queueing for a match...");
					q_stats.TryGetValue("sSearching", out var searching);
					_q_statinfo = searching;
				}
				// Compares the wrapped counter, not the absolute one; with a target of 20,
				// confirming starts at 0:17 and the prompt appears at 0:20.
				if (_q_secs == _q_total - 3)
				{
					GameAPI.Msg("[Matchmaking] Confirming match... Data:");
					GameAPI.Msg("[Matchmaking] -------------------------");
					GameAPI.Msg($"[Matchmaking] Match ID:\t\t#MID-NS2-000{GameAPI.r_iMatchID}");
					GameAPI.Msg("[Matchmaking] Server:\t\t#NS2-001020  pltds_0.7.0_eu_east_28:1416");
					GameAPI.Msg("[Matchmaking] Ping:\t\tOK");
					GameAPI.Msg("[Matchmaking] Players:\t\t3 (2 bots)");
					q_stats.TryGetValue("sConfirming", out var confirming);
					_q_statinfo = confirming;
				}
				if (_q_secs == _q_total)
				{
					GameAPI.Msg($"[Matchmaking] Confirmed match ID: #MID-NS2-000{GameAPI.r_iMatchID}");
					GameAPI.Msg("[Matchmaking] Waiting for player to accept");
					accept_match_base.Visibility = Visibility.Visible;
					btn_PartyStopQueue.Visibility = Visibility.Hidden;
					_isAcceptVisible = true;
					tmr_accept.Start();
					tmr_queue.Stop();
				}
				if (_isAcceptVisible)
				{
					tmr_queue.Stop();
				}
				if (_q_secs < 10)
				{
					l_sQueueStats.Content = $"{_q_mins}:0{_q_secs} {Localization.GetLocalizationString(_q_statinfo)}";
				}
				else
				{
					l_sQueueStats.Content = $"{_q_mins}:{_q_secs} {Localization.GetLocalizationString(_q_statinfo)}";
				}
			};
			tmr_queue.Start();
		}

		private void accept_match_btn_MouseEnter(object sender, MouseEventArgs e)
		{
			((Storyboard)FindResource("button_enter")).Begin();
		}

		private void accept_match_btn_MouseLeave(object sender, MouseEventArgs e)
		{
			((Storyboard)FindResource("button_leave")).Begin();
		}

		/// <summary>
		/// Only sets flags, and the accept timer acts on them on its next tick.
		/// </summary>
		private void accept_match_btn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			accept_match_base.Visibility = Visibility.Hidden;
			_hasPlayerAccepted = true;
			_isStarting = true;
		}

		private void btn_PartyStopQueue_MouseEnter(object sender, MouseEventArgs e)
		{
			((Storyboard)FindResource("anim_show")).Begin();
		}

		private void btn_PartyStopQueue_MouseLeave(object sender, MouseEventArgs e)
		{
			((Storyboard)FindResource("anim_hide")).Begin();
		}

		/// <summary>
		/// Stopping both timers covers either phase; stopping a timer that is not running has no
		/// effect.
		/// </summary>
		private void btn_PartyStopQueue_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			tmr_accept.Stop();
			tmr_queue.Stop();
			GameAPI.RegisterGameEvent("abort_matchmaking");
		}
	}
}
