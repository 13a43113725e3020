/*
 * A label whose text setter stores the localized string for the given key as its content.
 */
using FLI_Main;

namespace nthsim2
{
	public class label : System.Windows.Controls.Label
	{
		public object text
		{
			get
			{
				return base.Content;
			}
			set
			{
				base.Content = Localization.GetLocalizationString((string)value);
			}
		}
	}
}
