/*
 * Runs an in-game command console page. Typed text goes to GameAPI.CommandProcessor on Return or
 * the button. The output box mirrors GameAPI.ConsoleData and is refreshed whenever GameAPI raises
 * ConsoleDataChanged. The last command sent with Return is kept in a static field so F3, Up or
 * Down can recall it. The window can be dragged by mouse inside its canvas, and Escape asks the
 * game to close the console through a game event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace nthsim2
{
    public partial class GameConsole : Page
    {
        /// <summary>
        /// Static, so the recalled command is shared by every console page instance; only one entry
        /// is kept and each Return overwrites it.
        /// </summary>
        public static string prevcom = "";
        public GameConsole()
        {
            InitializeComponent();
            OutField.Text = GameAPI.ConsoleData;
            // Each page instance adds its own handler, which replaces the whole text with
            // ConsoleData rather than appending to it.
            GameAPI.ConsoleDataChanged += () =>
            {
                OutField.Text = GameAPI.ConsoleData;
            };
        }

        private void UpdateConsole(object sender, EventArgs e)
        {
            
        }
        private void InField_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Only Return stores the command for recall; Button_Clicked sends the text without
                // updating this field.
                prevcom = ((TextBox)sender).Text;
                GameAPI.CommandProcessor(((TextBox)sender).Text);
                ((TextBox)sender).Text = "";
                ((TextBox)sender).Focus();
            } else if (e.Key == System.Windows.Input.Key.Escape)
            {
                GameAPI.RegisterGameEvent("close_console");
            }
        }
        private bool isDragging = false;
        private Point clickPosition;
        private void move_down(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            isDragging = true;
            // The grab offset is measured relative to the console window, so the same point of the
            // window stays under the pointer while it moves.
            clickPosition = e.GetPosition(ConsoleWindow);
        }

        private void move_up(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            isDragging = false;
        }

        private void move_move(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Moves only while the button is held and the window sits directly in a Canvas;
            // otherwise mouse movement is ignored.
            if (isDragging && ConsoleWindow.Parent is Canvas canvas)
            {
                Point currentPosition = e.GetPosition(canvas);
                // Example: a pointer at (300, 200) on the canvas with a grab offset of (20, 10)
                // puts the window's top left at (280, 190).
                double newLeft = currentPosition.X - clickPosition.X;
                double newTop = currentPosition.Y - clickPosition.Y;

                Canvas.SetLeft(ConsoleWindow, newLeft);
                Canvas.SetTop(ConsoleWindow, newTop);
            }
        }

        private void nui_Title_Base_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Dragging stops when the pointer leaves, so moving back in does not resume it without
            // a new press.
            isDragging = false;
        }

        void Page_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                // Each time the page is shown, the window goes back to (550, 30) and any drag in
                // progress is cancelled.
                Canvas.SetTop(ConsoleWindow, 30);
                Canvas.SetLeft(ConsoleWindow, 550);
                isDragging = false;
                this.InField.Focus();
                // With AcceptsTab on, the Tab key types into the field instead of moving focus
                // away.
                this.InField.AcceptsTab = true;
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            GameAPI.CommandProcessor(this.InField.Text);
            this.InField.Text = "";
            this.InField.Focus();
        }
        bool IsFirst = true;
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Keeps the view pinned to the bottom only when it was at the end before the content
            // grew, within 0.1 to absorb floating point error.
            if (Math.Abs(e.ExtentHeightChange - (Cons_Scroller.ScrollableHeight - Cons_Scroller.VerticalOffset)) < 0.1)
            {
                Cons_Scroller.ScrollToEnd();
            }
        }

        private void InField_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // This preview handler runs before KeyDown. All three keys recall the same single
            // stored command and put the caret at its end.
            if (e.Key == System.Windows.Input.Key.F3 || e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down)
            {
                this.InField.Text = prevcom;
                this.InField.CaretIndex = this.InField.Text.Length;
                this.InField.Focus();
            }
        }

        private void InField_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                // Marks the next text change so that InField_TextChanged moves the caret to the
                // end once.
                IsFirst = true;
                this.InField.Focus();
                return;
            }
        }
            private void InField_TextChanged(object sender, TextChangedEventArgs e)
        {

            // The backtick is stripped on every change, so it can never be typed into a command.
            // The text assignment raises this handler again, and that nested call finds nothing
            // left to remove. The assignment moves the caret to the start, so it is put back.
            int caret = this.InField.CaretIndex, length = this.InField.Text.Length;
            this.InField.Text = this.InField.Text.Replace("`", "");
            this.InField.Text = this.InField.Text.Replace("``", "");
            if (this.InField.Text.Length < length)
            {
                this.InField.CaretIndex = Math.Max(0, caret - (length - this.InField.Text.Length));
            }
            // After the field is shown, the first edit sends the caret to the end; IsFirst stays
            // cleared until the field is shown again.
            if (IsFirst)
            {
                this.InField.CaretIndex = this.InField.Text.Length;
                IsFirst = false;
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Canvas.SetLeft(ConsoleWindow, 50);
            Canvas.SetTop(ConsoleWindow, 50);
        }
    }
}
