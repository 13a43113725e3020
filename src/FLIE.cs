/*
 * Declares an attached string property named "id" that defaults to an empty string, with static
 * helpers to set and read it on any UIElement.
 */
using System.Windows;

namespace nthsim2
{
    public static class FLIE
    {
        public static readonly DependencyProperty idProperty = DependencyProperty.RegisterAttached("id", typeof(string), typeof(FLIE),new PropertyMetadata(string.Empty));
        public static void Setid(UIElement element, string value) => element.SetValue(idProperty, value);
        public static string Getid(UIElement element) => (string)element.GetValue(idProperty);
    }
}
