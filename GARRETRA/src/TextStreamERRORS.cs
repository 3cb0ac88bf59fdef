/*
 * Two consecutive negative error codes for text streams. Compare them with signed 32-bit integer
 * values exactly as written.
 */
namespace GARRETRA
{
	public enum TextStreamERRORS
	{
		TextStreamLineTruncated = -2147192832,
		TextStreamContainsNull = -2147192831
	}
}
