/*
 * Starts the application: it reads launch arguments and a tournament marker file into GameAPI
 * flags, then checks for a secure launch, a working network probe and a consistent tournament
 * state. A failed check shows a localized alert and throws, and the catch block writes the message
 * to a timestamped crash log and exits with code 55. When every check passes, the user is
 * initialised, the window runs modally, user data is saved and the process exits with code 54.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using FLI_Main;
using Localization = FLI_Main.Localization;
using NUI2LIB;

namespace nthsim2
{
	internal class Program
	{
		private static bool _insecure;

		/// <summary>
		/// Set from the network probe during type initialization, so the probe has run before Main
		/// reads this field; each later read of IsConnected probes again.
		/// </summary>
		private static bool _isconnected = IsConnected;

		public static bool r_bIsClientInsecure
		{
			get
			{
				return _insecure;
			}
			set
			{
				_insecure = value;
			}
		}

		public static bool r_bIsConnectedToGc
		{
			get
			{
				return _isconnected;
			}
			set
			{
				_isconnected = value;
			}
		}

		public static bool IsConnected
		{
			get
			{
				// Each read sends a new request with a 5000 ms timeout; only a WebException counts
				// as offline, and other exceptions propagate.
				try
				{
					WebRequest webRequest = WebRequest.Create("http://www.google.com");
					webRequest.Timeout = 5000;
					webRequest.GetResponse().Close();
					return true;
				}
				catch (WebException)
				{
					return false;
				}
			}
		}

		[STAThread]
		public static void Main(string[] args)
		{
			GameAPI.ConsoleDataChanged += delegate
			{
			};
			Localization.SetEmbName("nthsim", "nsim");
			foreach (string text in args)
			{
				if (text.StartsWith("-language:"))
				{
					// Replace removes every occurrence of the prefix, and with several language
					// arguments the last one wins.
					Localization.Language = text.Replace("-language:", "");
				}
			}
			if (File.Exists("C:\\RENVIMEX\\PLATFORM\\nthsim\\config\\reg\\H_USER\\SAVES\\USERTRNMT.PLT_RG"))
			{
				GameAPI.r_bIsOfficialTournament = true;
			}
			if (Environment.GetCommandLineArgs().Contains("-tournament"))
			{
				GameAPI.r_bIsOfficialTournamentMode = true;
			}
			FLIWindow window = new FLIWindow();
			// Both exact arguments are needed, and either one alone leaves the session insecure;
			// this reads the full command line, which also holds the executable path, not args.
			if (Environment.GetCommandLineArgs().Contains("-platform") && Environment.GetCommandLineArgs().Contains("-secure"))
			{
				_insecure = false;
			}
			else
			{
				_insecure = true;
			}
			try
			{
				if (_insecure)
				{
					NUI.ShowAlert(Localization.GetLocalizationString("#ns_OnClientInsecureStartup_Title"), Localization.GetLocalizationString("#ns_OnClientInsecureStartup_Message"));
					throw new Exception("Insecure Session force quit.");
				}
				if (!_isconnected)
				{
					NUI.ShowAlert(Localization.GetLocalizationString("#ns_OnClientOfflineStartup_Title"), Localization.GetLocalizationString("#ns_OnClientOfflineStartup_Message"));
					throw new Exception("Offline Session force quit.");
				}
				if (GameAPI.r_bIsOfficialTournamentMode && !GameAPI.r_bIsOfficialTournament)
				{
					NUI.ShowAlert(Localization.GetLocalizationString("#ns_OnClientUnexpectedTournamentStartup_Title"), Localization.GetLocalizationString("#ns_OnClientUnexpectedTournamentStartup_Message"));
					throw new Exception("Client is not in tournament, but launches game in the Tournament Mode! Forced quit.");
				}
				// A marker file without the tournament flag only shows a warning and startup goes
				// on.
				if (!GameAPI.r_bIsOfficialTournamentMode && GameAPI.r_bIsOfficialTournament)
				{
					NUI.ShowAlert(Localization.GetLocalizationString("#ns_OnClientExpectedTournament_Title"), Localization.GetLocalizationString("#ns_OnClientExpectedTournamentStartup_Message"));
				}
				GameAPI.InitUser();
				window.ShowDialog();
				GameAPI.SaveUserData();
				Environment.Exit(54);
			}
			catch (Exception ex)
			{
				File.WriteAllText("C:\\RENVIMEX\\PLATFORM\\nthsim\\nthsim_crash_" + DateTime.Now.ToLongDateString().Replace(" ", "_") + "_" + DateTime.Now.ToLongTimeString().Replace(":", "_") + ".log", "[" + DateTime.Now.ToLongTimeString() + "] " + ex.Message);
				Environment.Exit(55);
			}
		}
	}
}
