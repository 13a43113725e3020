// Stand-in for NUI2LIB, the maker's alert library, which is not here: the alert shows as a message box.
using System.Windows;

namespace NUI2LIB
{
    public static class NUI
    {
        public static void ShowAlert(string title, string message)
        {
            MessageBox.Show(message, title);
        }
    }
}
