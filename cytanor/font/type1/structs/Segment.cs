/*
 * Holds one entry's byte range as a start offset and a length, with GetEnd giving the exclusive
 * end.
 */
namespace cytanor.font.type1.structs
{

internal class Segment : java.lang.Object {

	private int start;
	private int length;

	public int GetLength() {
		return length;
	}

	public int getStart() {
		return start;
	}

	public Segment(int start, int length) {
		this.start = start;
		this.length = length;
	}

	public int GetEnd() {
		return start + length;
	}
}

}
