// Stand-in for Android's Rect.
package android.graphics;

public class Rect {
    public int left, top, right, bottom;

    public String toShortString() { return "[" + left + "," + top + "][" + right + "," + bottom + "]"; }
}
