/*
 * A row tap calls for NormalPress, the default value 0, and texts for ButtonPress.
 */
namespace QuickDialer
{
	public enum PressType
	{
		NormalPress = 0,
		ImagePress = 1,
		CommentPress = 2,
		ButtonPress = 3,
	}
}
