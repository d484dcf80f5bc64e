/// <summary>
/// The animated frame drawn around a guide's hole. The guides pass its styles where a hole takes
/// its padding, so each style is the number of pixels the frame adds around the target.
/// </summary>
public class HoleCircleAnimation
{
	public static class Player
	{
		/// <summary>
		/// The sliding frame: 2 pixels of padding, the same as the plain holes.
		/// </summary>
		public const int Slide = 2;
	}
}
