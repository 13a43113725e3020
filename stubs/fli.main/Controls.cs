// Stand-ins for the controls of FLI_Main (assembly fli.main), the maker's UI library, which is not here.
// VectorTexture and TextureControl stand in for its renderer and draw nothing; Button raises Clicked when clicked.
using System.Windows;

namespace FLI_Main.Controls
{
    public class VectorTexture : FrameworkElement
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(object), typeof(VectorTexture));

        public object Source
        {
            get => GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }
    }

    public class TextureControl : FrameworkElement
    {
        public string src { get; set; }
    }

    public class Button : System.Windows.Controls.Button
    {
        public event RoutedEventHandler Clicked
        {
            add => Click += value;
            remove => Click -= value;
        }
    }
}
