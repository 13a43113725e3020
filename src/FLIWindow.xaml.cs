/*
 * Main application window. Its constructor stores itself in the static Instance, puts a
 * GameConsole into the console holder and raises the abort_matchmaking event, which shows the main
 * menu. On load, an intro overlay is hidden after 3.1 seconds, or at once when "-nointro" is on
 * the command line. The tilde key shows or hides the console.
 */
using FLI_Main.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace nthsim2
{
    public partial class FLIWindow : Window
    {
        public FLIWindow()
        {
            InitializeComponent();
            // This must be set before the event call below, because RegisterGameEvent reaches the
            // window only through Instance.
            Instance = this;
            console_holder.Content = new GameConsole();

            GameAPI.RegisterGameEvent("abort_matchmaking");
        }

        public static FLIWindow Instance;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var dispatch = new System.Windows.Threading.DispatcherTimer();
            dispatch.Interval = TimeSpan.FromMilliseconds(3100);
            // The timer stops itself on its first tick, so the overlay is hidden only once.
            dispatch.Tick += (o, args) =>
            {
                dispatch.Stop();
                root__intro.Visibility = Visibility.Hidden;
                dispatch = null;
            };

            // With this flag the timer is never started, so its tick handler never runs.
            if (Environment.GetCommandLineArgs().Contains("-nointro"))
            {
                root__intro.Visibility = Visibility.Hidden;
                return;
            }
            dispatch.Start();
        }

        private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Handling the preview event lets the window see the key before any focused child
            // does.
            if (e.Key == Key.OemTilde)
            {
                if (console_holder.Visibility == Visibility.Visible)
                {
                    console_holder.Visibility = Visibility.Hidden;
                    return;
                }
                console_holder.Visibility = Visibility.Visible;
                return;
            }
        }
    }
}
