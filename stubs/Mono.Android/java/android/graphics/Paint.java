// Stand-in for Android's Paint, with no renderer behind it: a character is half the text size wide.
package android.graphics;

public class Paint {
    public static class FontMetricsInt {}

    public float measureText(String text, int start, int end) { return (end - start) * 12 / 2f; }
}
