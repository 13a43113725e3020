/*
 * Static hub for the console log, the user profile and the flow between screens. Msg appends lines
 * to a shared text buffer and raises ConsoleDataChanged. CommandProcessor splits console input on
 * semicolons and runs each piece as a built-in command, a game event or a reflective "::" call.
 * RegisterGameEvent is the screen state machine: most events update the dev info overlay through
 * SetDevInfo and replace FLIWindow.Instance.window_content with a new screen control, so the
 * window must exist first. User elo, xp and level are loaded from a comma-separated save file by
 * InitUser, changed in memory by the gc_ events and written back by SaveUserData.
 */
using FLI_Main;
using Localization = FLI_Main.Localization;
using FLI_Main.Controls;
using Microsoft.Win32;
using NUI2LIB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;

namespace nthsim2
{
    public static class GameAPI
    {
        /// <summary>
        /// This value appears in the status output and in every dev info text.
        /// </summary>
        public const string Version = "2361";

        // GAME CONSOLE
        private static string _ConsoleData = null;
        /// <summary>
        /// The buffer starts as null. String concatenation treats null as empty, so the first Msg
        /// stores just its text plus a newline.
        /// </summary>
        public static string ConsoleData => _ConsoleData;
        /// <summary>
        /// Raised once per Msg call, even for the array and list overloads, so a batch causes one
        /// refresh.
        /// </summary>
        public static event Action ConsoleDataChanged;
        public static void Msg(string message)
        {
            // A null message is the clear signal: it empties the buffer instead of appending.
            if (message == null)
            {
                _ConsoleData = "";
            } else
            {
                // Each message ends with Environment.NewLine. For example, a buffer holding "a"
                // plus a newline, given "b", becomes "a", newline, "b", newline.
                _ConsoleData += message + Environment.NewLine;
            }
            ConsoleDataChanged?.Invoke();
        }

        /// <summary>
        /// Unlike the single-string overload, a null entry here appends an empty line rather than
        /// clearing. A null array throws.
        /// </summary>
        public static void Msg(string[] messages)
        {
            foreach (string msg in messages)
            {
                _ConsoleData += msg + Environment.NewLine;
            }
            ConsoleDataChanged?.Invoke();
        }

        /// <summary>
        /// Behaves the same as the array overload.
        /// </summary>
        public static void Msg(List<string> messages)
        {
            foreach (string msg in messages)
            {
                _ConsoleData += msg + Environment.NewLine;
            }
            ConsoleDataChanged?.Invoke();
        }

        private static int _userlevel = 0;
        private static int _userxp = 0;
        private static int _userelo = 0;
        public static int r_iMatchID = 0;
        /// <summary>
        /// Expects at least three comma-separated integers in the order elo, xp, level, which is
        /// the order SaveUserData writes. For example, "1200,300,4" gives elo 1200, xp 300 and
        /// level 4. A missing file, too few fields or non-integer text throws here, because nothing
        /// is caught.
        /// </summary>
        public static void InitUser()
        {
            string[] filedata = File.ReadAllText("C:\\RENVIMEX\\PLATFORM\\nthsim\\config\\reg\\H_USER\\SAVES\\USERSV.PLT_RG").Split(',');

            _userelo = int.Parse(filedata[0]);
            _userxp = int.Parse(filedata[1]);
            _userlevel = int.Parse(filedata[2]);
            Msg($"[GC] Loaded User Data: xp: {_userxp} level: {_userlevel} elo: {_userelo}");
        }

        /// <summary>
        /// The setter is private, and code in this class changes _userxp directly rather than
        /// through it.
        /// </summary>
        public static int r_dUserXP
        {
            get { return _userxp; }
            private set { _userxp = value; }
        }

        public static int r_dUserLevel
        {
            get { return _userlevel; }
            private set { _userlevel = value; }
        }

        public static int r_dUserElo
        {
            get { return _userelo; }
            private set { _userelo = value; }
        }

        /// <summary>
        /// This class only ever sets it to true, through a console command, and never clears it.
        /// </summary>
        public static bool r_bIsEasterEggActivated = false;
        public static bool r_bIsOfficialDS { get; set; } = false;
        /// <summary>
        /// Together with r_bIsOfficialTournamentMode this decides the start_queue branch.
        /// Registered but not in tournament mode refuses the queue; both true leads to the
        /// tournament flow.
        /// </summary>
        public static bool r_bIsOfficialTournament { get; set; } = false;
        public static bool r_bIsOfficialTournamentMode { get; set; } = false;

        /// <summary>
        /// Read by the status command. An unrecognized value, such as "eom", prints only the
        /// separator and the "Lobby Info:" header.
        /// </summary>
        public static string r_sMenuState { get; set; } = "mainmenu";

        /// <summary>
        /// Echoes the whole input once, then runs each semicolon-separated piece in order. Pieces
        /// are compared exactly and not trimmed, so "status; clear" runs status and then reports "
        /// clear" as a bad command.
        /// </summary>
        public static void CommandProcessor(string input)
        {
            Msg("] " + input);
            foreach (string command in input.Split(';'))
            {
                // Empty pieces come from leading, trailing or doubled semicolons and are skipped
                // silently.
                if (command == "") continue;
                if (command == "clear")
                {
                    // The cast selects the single-string overload, whose null case clears the
                    // buffer, including the echo line added above.
                    Msg((string)null);
                    continue;
                }
                if (command == "status")
                {
                    // Prints three sections chosen by r_sMenuState: engine state, client and
                    // server info, and the lobby roster. The roster rows read the profile file
                    // through r_sUserAccID and r_sUserName, so if that file can't be read, status
                    // also clears r_canQueue.
                    switch (r_sMenuState)
                    {
                        case "mainmenu":
                            Msg("[Engine] Current:\tnone");
                            break;
                        case "lobby":
                            Msg("[Engine] Current:\tnone");
                            Msg("[Engine] Queued:\tremoteconnect");
                            break;
                        case "loadingscreen":
                            Msg("[Engine] Current:\tlevelload");
                            Msg("[Engine] Queued:\tgame");
                            break;
                        case "ingame":
                        case "inofficialgame":
                            Msg("[Engine] Current:\tgame");
                            break;
                    }
                    Msg("[Engine] ------------------");
                    switch (r_sMenuState)
                    {
                        case "mainmenu":
                            Msg("[Client] Connected:\tnone");
                            Msg("[Client] Server:\tnone");
                            Msg($"[Client] Version:\t{GameAPI.Version}");
                            Msg("[Client] Server Type:\tnone");
                            break;
                        case "lobby":
                            Msg("[Client] Connected:\tnone");
                            Msg("[Client] Server:\tnone");
                            Msg($"[Client] Version:\t{GameAPI.Version}");
                            Msg("[Client] Server Type:\tnone");
                            break;
                        case "loadingscreen":
                            Msg("[Client] Connected:\tnone");
                            Msg("[Client] Server:\tnone");
                            Msg($"[Client] Version:\t{GameAPI.Version}");
                            Msg("[Client] Server Type:\tnone");
                            break;
                        case "ingame":
                            Msg("[Client] Connected:\t0.0.0.0:0");
                            Msg("[Client] Server:\t#NS2-LAN001");
                            Msg($"[Client] Version:\t{GameAPI.Version}");
                            Msg("[Client] Server Type:\tdedicated");
                            Msg("[Client] IP:        0.0.0.0:0");
                            Msg("[Client] Ping:      \t0ms");
                            Msg("[Client] Map:       \tmaps\\map_defalt.hc_map_c");
                            break;
                        case "inofficialgame":
                            Msg("[Client] Connected:\t#NS2-001020");
                            Msg("[Client] Server:\tEU East #NS2-001020");
                            Msg($"[Client] Version:\t{GameAPI.Version}");
                            // Only the server type wording depends on tournament mode.
                            if (r_bIsOfficialTournamentMode)
                            {
                                Msg($"[Client] Server Type:\tofficial tournament dedicated");
                            }
                            else
                            {
                                Msg($"[Client] Server Type:\tofficial dedicated");
                            }
                            Msg("[Client] Map:       \tmaps\\map_defalt.hc_map_c");
                            break;
                    }
                    Msg("[Client] Lobby Info:");
                    switch (r_sMenuState)
                    {
                        case "mainmenu":
                            Msg("[Client] Lobby State:\tnone");
                            Msg("[Client] Players:");
                            Msg("[Client] --------------------------------");
                            Msg("[Client] Slot\tID\tName\tPing\tRole");
                            break;
                        case "lobby":
                            Msg("[Client] Lobby State:\tinqueue");
                            Msg("[Client] Players:");
                            Msg("[Client] --------------------------------");
                            Msg("[Client] Slot\tID\tName\tPing\tRole");
                            Msg("[Client] #0\t#AHS-NS212\tA-CC\t[hidden]\tBOT");
                            Msg("[Client] #1\t#NS916-112\tGC\t[hidden]\tBOT");
                            Msg($"[Client] #2\t#{r_sUserAccID}\t{r_sUserName}\t[hidden]");
                            break;
                        case "loadingscreen":
                            Msg("[Client] Lobby State:\tfreezed");
                            Msg("[Client] Players:");
                            Msg("[Client] --------------------------------");
                            Msg("[Client] Slot\tID\tName\tPing\tRole");
                            Msg("[Client] #0\t#AHS-NS212\tA-CC\t[hidden]\tBOT");
                            Msg("[Client] #1\t#NS916-112\tGC\t[hidden]\tBOT");
                            Msg($"[Client] #2\t#{r_sUserAccID}\t{r_sUserName}\t[hidden]");
                            break;
                        case "ingame":
                            Msg("[Client] Lobby State:\tingame");
                            Msg("[Client] Players:");
                            Msg("[Client] --------------------------------");
                            Msg("[Client] Slot\tID\tName\tPing\tRole");
                            Msg("[Client] #0\t#AHS-NS212\tA-CC\t[hidden]\tBOT");
                            Msg("[Client] #1\t#NS916-112\tGC\t[hidden]\tBOT");
                            Msg($"[Client] #2\t#{r_sUserAccID}\t{r_sUserName}\t[hidden]");
                            Msg("[Client] ");
                            Msg("[Client] #end");
                            break;
                        case "inofficialgame":
                            Msg("[Client] Lobby State:\tingame");
                            Msg("[Client] Players:");
                            Msg("[Client] --------------------------------");
                            Msg("[Client] Slot\tID\tName\tPing\tRole");
                            Msg("[Client] #0\t#AHS-NS212\tA-CC\t[hidden]\tBOT");
                            Msg("[Client] #1\t#NS916-112\tGC\t[hidden]\tBOT");
                            Msg($"[Client] #2\t#{r_sUserAccID}\t{r_sUserName}\t[hidden]");
                            Msg("[Client] ");
                            Msg("[Client] Official DS");
                            break;
                    }
                    continue;
                }
                // Only sets the flag and prints nothing.
                if (command == "228el_chekushka")
                {
                    r_bIsEasterEggActivated = true;
                    continue;
                }
                // quit_ask goes through the quit_game event, which logs before closing. quit
                // closes the window directly and logs nothing.
                if (command == "quit_ask")
                {
                    RegisterGameEvent("quit_game");
                    continue;
                }
                if (command == "quit")
                {
                    FLIWindow.Instance.Close();
                    continue;
                }
                if (command == "match_start")
                {
                    RegisterGameEvent("start_match_local");
                    continue;
                }
                if (command == "gc_reportinfo")
                {
                    Msg($"[GC] xp: {r_dUserXP} elo: {r_dUserElo} lvl: {r_dUserLevel}");
                    continue;
                }
                // Every "::" in the piece is removed, not just the leading one. For example,
                // "::nthsim2.GameAPI.SaveUserData()" becomes "nthsim2.GameAPI.SaveUserData()".
                if (command.StartsWith("::"))
                {
                    try 
                    {
                        InvokeFromString(command.Replace("::", ""));
                    }
                    catch
                    {
                        // Any exception from parsing, from lookup or from the invoked method ends
                        // here as a generic message. A type or method that isn't found doesn't
                        // throw; it is reported through Console.WriteLine instead.
                        Msg(new string[]
                        {
                            "[Platform Debugger]",
                            "[Platform Debugger] Error executing debug call!!!",
                            "[Platform Debugger]"
                        });
                    }
                    continue;
                }
                // Reached only when no branch above matched.
                Msg("[Platform] Bad command: " + command);
            }
        }

        /// <summary>
        /// Writes a fixed four-line status text into the window's dev_statsinfo and needs
        /// FLIWindow.Instance. An unknown state leaves the text unchanged.
        /// </summary>
        private static void SetDevInfo(string state)
        {
            switch (state)
            {
                case "mainmenu":
                    FLIWindow.Instance.dev_statsinfo.Text = $"ahs: secure      fps: 60\r\ncl: inmenu       plt: 072 \r\nver: {Version}        ping: 0\r\nfpsmax:60        sv: offline";
                    break;

                case "loadingscreen":
                    FLIWindow.Instance.dev_statsinfo.Text = $"ahs: secure      fps: 60\r\ncl: loading      plt: 072 \r\nver: {Version}        ping: 0\r\nfpsmax:60        sv: loading";
                    break;

                case "lobby":
                    FLIWindow.Instance.dev_statsinfo.Text = $"ahs: secure      fps: 60\r\ncl: inlobby      plt: 072 \r\nver: {Version}        ping: 0\r\nfpsmax:60        sv: offline";
                    break;

                case "eom":
                    FLIWindow.Instance.dev_statsinfo.Text = $"ahs: secure      fps: 60\r\ncl: ineomlobby   plt: 072\r\nver: {Version}        ping: 0\r\nfpsmax:60        sv: offline";
                    break;

                case "ingame":
                    FLIWindow.Instance.dev_statsinfo.Text = $"ahs: secure      fps: 60\r\ncl: ingame       plt: 072\r\nver: {Version}        ping: 0\r\nfpsmax:60        sv: online";
                    break;

                // The datacenter and server wording depend on tournament mode.
                case "inofficialgame":
                    if (!r_bIsOfficialTournamentMode)
                    {
                        FLIWindow.Instance.dev_statsinfo.Text = $"ahs: secure      fps: 60\r\ncl: ingame       plt: 072\r\nver: {Version}        datacenter: EU\r\nfpsmax:60        sv: official dedicated";
                    }
                    else
                    {
                        FLIWindow.Instance.dev_statsinfo.Text = $"ahs: secure      fps: 60\r\ncl: ingame       plt: 072\r\nver: {Version}        datacenter: RENVIMEX\r\nfpsmax:60        sv: official tournament";
                    }
                    break;
            }

        }

        /// <summary>
        /// True while the marker file is absent. Only whether the file exists matters, not its
        /// content, and it is checked on every access.
        /// </summary>
        public static bool r_bClientUpToDate => !File.Exists("C:\\RENVIMEX\\PLATFORM\\nthsim\\config\\reg\\H_SYSTEM\\PRESETS\\CLNU.PLT_RG");
        /// <summary>
        /// All four conditions must hold. r_canQueue is private and only ever cleared, by a failed
        /// read of the user name or account ID, so one failed read blocks queueing for the rest of
        /// the run.
        /// </summary>
        public static bool r_bCanQueue => r_canQueue && r_bClientUpToDate && Program.r_bIsConnectedToGc && !Program.r_bIsClientInsecure;

        private static bool r_canQueue = true;

        /// <summary>
        /// The profile file is read again on every access, taking the first comma field. For
        /// example, content "abc,0042" yields "abc" here and "0042" for the account ID. Any failure
        /// returns a placeholder and clears r_canQueue.
        /// </summary>
        public static string r_sUserName {
            get {
                try
                {
                    return File.ReadAllText("C:\\RENVIMEX\\PLATFORM\\profiler\\config\\reg\\H_USER\\USER_INFO.PLT_RG").Split(',')[0];
                }
                catch (Exception)
                {
                    r_canQueue = false;
                    return "DEFAULT_USER";
                }
            }
        }

        /// <summary>
        /// A file with no comma makes index 1 throw IndexOutOfRangeException, which is caught the
        /// same way as a missing file.
        /// </summary>
        public static string r_sUserAccID
        {
            get
            {
                try
                {
                    return File.ReadAllText("C:\\RENVIMEX\\PLATFORM\\profiler\\config\\reg\\H_USER\\USER_INFO.PLT_RG").Split(',')[1];

                }
                catch (Exception)
                {
                    r_canQueue = false;
                    return "00000000";
                }
            }
        }

        /// <summary>
        /// Dispatches an event by name. Screen events construct a new control for window_content
        /// each time, discarding the previous screen. Every case except the gc_ ones and the
        /// default dereferences FLIWindow.Instance.
        /// </summary>
        public static void RegisterGameEvent(string EventName)
        {
            switch (EventName)
            {
                // Closes game
                case "quit_game":
                    Msg("[GameEventAPI] Closing All Connections... ");
                    Msg("[GameEventAPI] Quiting Game... ");
                    FLIWindow.Instance.Close();
                    return;
                // Starts CTF server queue
                case "start_queue":
                    // The lobby overlay is set before the checks, so it stays even when the queue
                    // is refused.
                    SetDevInfo("lobby");
                    if (!r_bCanQueue)
                    {
                        Msg("[Matchmaking] Cannot start queue, because client does not match QMM requirements.");
                        return;
                    }
                    // Registered for a tournament but not in tournament mode: the user is alerted
                    // and the queue is refused.
                    if (!r_bIsOfficialTournamentMode && r_bIsOfficialTournament)
                    {
                        NUI2LIB.NUI.ShowAlert(Localization.GetLocalizationString("#ns_OnClientExpectedTournament_Title"), Localization.GetLocalizationString("#ns_OnClientExpectedTournamentQMM_Message"));
                        Msg("[Matchmaking] Cannot start queue, because client is registered for a Tournament. QMM requirements exclude that.");
                        return;
                    }
                    if (r_bIsOfficialTournamentMode && r_bIsOfficialTournament)
                    {
                        // Next(100000, 999999) gives six digits from 100000 to 999998, because the
                        // upper bound is exclusive. The ID is only printed; r_iMatchID is not
                        // changed.
                        Msg(new string[]
                        {
                            "[Matchmaking] Started search for tournament server...",
                            $"[Matchmaking] Confirmed server with MatchID: #MID:NS2T{new Random().Next(100000, 999999)}",
                            "[Matchmaking] Waiting for player to accept the Official Tournament Game..."
                        });
                        // A recursive call; start_tournament shares the nav_dev branch below.
                        RegisterGameEvent("start_tournament");
                        return;
                    }
                    // The ordinary queue path, reached when neither tournament branch applied.
                    FLIWindow.Instance.window_content.Content = new mainmenu_queue();
                    return;

                // Run local game
                case "start_match_local":
                    SetDevInfo("loadingscreen");
                    Msg(new string[]
                    {
                        "[Engine] Starting local game server...",
                        "[Server] Done! Stats:",
                        "[Server] ----------------------",
                        "[Server] IP:\t0.0.0.0:0",
                        "[Server] ID:\t#NS2-LAN001",
                        "[Engine] Connecting game on server: 0.0.0.0:0 (#NS2-LAN001)...",
                        "[Engine] Loading...",
                    });
                    // The flag is false here, while both reserved-server events pass true.
                    FLIWindow.Instance.window_content.Content = new mainmenu_loadingscreen(false);

                    return;

                // Aborts queue no matter what
                case "abort_matchmaking":
                    // Returns to the main menu from any state.
                    SetDevInfo("mainmenu");
                    FLIWindow.Instance.window_content.Content = new mainmenu();
                    return;

                // Connect client to Reserved DS
                case "connect_to_reserved_ds":
                    SetDevInfo("loadingscreen");
                    Msg(new string[]
                    {
                        "[Engine] Connecting to game on server: #NS2-001020...",
                        "[Engine] Loading...",
                    });
                    FLIWindow.Instance.window_content.Content = new mainmenu_loadingscreen(true);
                    return;

                // Same as connect_to_reserved_ds apart from the log text.
                case "connect_to_reserved_ds_t":
                    SetDevInfo("loadingscreen");
                    Msg(new string[]
                    {
                        "[Engine] Connecting to game on the Tournament Server...",
                        "[Engine] Loading...",
                    });
                    FLIWindow.Instance.window_content.Content = new mainmenu_loadingscreen(true);
                    return;

                // The remote and local starts differ in the overlay state and the playfield flag.
                case "match_begin_remote":
                    SetDevInfo("inofficialgame");
                    FLIWindow.Instance.window_content.Content = new mainmenu_playfield(true);
                    return;

                case "match_begin_local":
                    SetDevInfo("ingame");
                    FLIWindow.Instance.window_content.Content = new mainmenu_playfield(false);
                    return;

                // The official and unofficial result events build the same end-of-match screen;
                // only the win flag differs.
                case "register_win":
                    SetDevInfo("eom");
                    FLIWindow.Instance.window_content.Content = new mainmenu_lobby_endofmatch(true);
                    return;

                case "register_win_official":
                    SetDevInfo("eom");
                    FLIWindow.Instance.window_content.Content = new mainmenu_lobby_endofmatch(true);
                    return;

                case "register_loss":
                    SetDevInfo("eom");
                    FLIWindow.Instance.window_content.Content = new mainmenu_lobby_endofmatch(false);
                    return;

                case "register_loss_official":
                    SetDevInfo("eom");
                    FLIWindow.Instance.window_content.Content = new mainmenu_lobby_endofmatch(false);
                    return;

                // XP and elo change only in memory; SaveUserData must run to persist them.
                case "gc_addxp_loss":
                    AddXP(false);
                    return;

                case "gc_addxp_win":
                    AddXP(true);
                    return;

                case "gc_manage_elo_loss":
                    ManageELO(false);
                    return;

                case "gc_manage_elo_win":
                    ManageELO(true);
                    return;

                case "close_console":
                    if (FLIWindow.Instance == null)
                    {
                        Msg(new string[]
                        {
                            "[PLATFORM]",
                            "[PLATFORM]\t*** ERROR: Failed to get FLI window instance",
                            "[PLATFORM]\tIN: PLATFORM::Extensions::FLI::NthSim2::GameAPI->GetFliWindow();",
                            "[PLATFORM]\tIN: C:\\RENVIMEX\\PLATFORM\\nthsim\\bin\\nthsim2.exe",
                            "[PLATFORM]\t*** ERROR ***",
                            "[PLATFORM]"
                        });
                    }
                    FLIWindow.Instance.console_holder.Visibility = Visibility.Hidden;
                    return;

                // Both names open the developer menu.
                case "nav_dev":
                case "start_tournament":
                    FLIWindow.Instance.window_content.Content = new mainmenu_devmenu();
                    return;

                // Unknown names are logged, not thrown.
                default:
                    Msg($"[GameEventAPI] Unknown Event \"{EventName}\"");
                    return;
            }
        }


        /// <summary>
        /// A win adds 200 and a loss 100. Once xp exceeds 1600, one level is gained and 1600 is
        /// subtracted. For example, 1500 plus a win gives 1700, so the level goes up by one and xp
        /// becomes 100. Exactly 1600 stays without a level-up, and at most one level is gained per
        /// call.
        /// </summary>
        private static void AddXP(bool win)
        {
            if (win)
            {
                _userxp += 200;
            } else
            {
                _userxp += 100;
            }
            if(_userxp > 1600)
            {
                _userlevel++;
                _userxp -= 1600;
            }
        }

        /// <summary>
        /// A win adds 200 with no upper limit. A loss subtracts 200 but never goes below 200. For
        /// example, 350 gives Math.Max(150, 200) = 200, and 100 takes the else branch and becomes
        /// 200.
        /// </summary>
        private static void ManageELO(bool win)
        {
            if (win)
            {
                _userelo += 200;
            } else
            {
                if(_userelo > 200)
                {
                    _userelo = Math.Max(_userelo - 200, 200);
                } else
                {
                    _userelo = 200;
                }
            }
        }

        /// <summary>
        /// Overwrites the save file with elo, xp and level in the order InitUser reads them.
        /// </summary>
        public static void SaveUserData()
        {
            File.WriteAllText("C:\\RENVIMEX\\PLATFORM\\nthsim\\config\\reg\\H_USER\\SAVES\\USERSV.PLT_RG", $"{_userelo},{_userxp},{_userlevel}");
        }

        /// <summary>
        /// Parses text of the form "Namespace.Type.Method(args)" and calls that method by
        /// reflection. Exceptions propagate to the caller, which in CommandProcessor catches them.
        /// </summary>
        public static void InvokeFromString(string methodCall)
        {
            // Get type and method names, and parameters
            int parenIndex = methodCall.IndexOf('(');
            int endParenIndex = methodCall.LastIndexOf(')');
            // The type name is everything before the last dot ahead of the first "(", so dots
            // inside arguments don't split it. With no "(", parenIndex is -1 and this LastIndexOf
            // throws ArgumentOutOfRangeException.
            int dotIndex = methodCall.LastIndexOf('.', parenIndex);

            string typeName = methodCall.Substring(0, dotIndex);
            string methodName = methodCall.Substring(dotIndex + 1, parenIndex - dotIndex - 1);
            // Arguments are split only on the exact sequence quote, comma, space, quote, and empty
            // parentheses give no arguments. For example, the inner text "a", "b" splits into a
            // leading-quoted a and a trailing-quoted b. Unquoted 1,2 stays one argument.
            string[] parameters = endParenIndex == parenIndex + 1 ? new string[0] : methodCall.Substring(parenIndex + 1, endParenIndex - parenIndex - 1).Split(new string[] { "\", \"" }, StringSplitOptions.None);

            // Trim parameters to remove extra quotes
            for (int i = 0; i < parameters.Length; i++)
            {
                // Removes the leftover quotes from both ends, so the example above becomes a and
                // b.
                parameters[i] = parameters[i].Trim('\"');
            }

            // A plain type name is resolved only in the calling assembly and the core library.
            Type type = Type.GetType(typeName);
            if (type == null)
            {
                Console.WriteLine("Type not found.");
                return;
            }

            // Invoke method, on a new instance of the type unless it is static
            MethodInfo method = type.GetMethod(methodName);
            if (method == null)
            {
                Console.WriteLine("Method not found.");
                return;
            }

            // Every argument is passed as a string, so the parameter count and types must match or
            // Invoke throws. An instance method also needs a public parameterless constructor for
            // Activator.
            method.Invoke(method.IsStatic ? null : Activator.CreateInstance(type), parameters);
        }
    }
    
   
}
