/*
 * Callback that receives only GEventArgs, with no sender; GMarkupLabel.AnchorClicked uses it.
 */
namespace GFramework
{
	public delegate void GEventHandler(GEventArgs args);
}
