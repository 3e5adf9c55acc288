/*
 * Describes one link: its href is fixed at creation, and its visible text is filled in during
 * parsing.
 */
namespace GFramework.View.Text
{
	public class GAnchorClickEventData
	{
		public GAnchorClickEventData(string href)
		{
			Href = href;
		}

		public string Text { get; internal set; }
		public string Href { get; private set; }
	}
}
