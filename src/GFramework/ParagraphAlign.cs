/*
 * Line alignment modes; the tests cast 0, 1 and 2 to Left, Center and Right, so declaration order
 * matters.
 */
namespace GFramework
{
	public enum ParagraphAlign
	{
		Left,
		Center,
		Right,
		Justify
	}
}
