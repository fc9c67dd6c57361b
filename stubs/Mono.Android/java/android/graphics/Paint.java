// Stand-in for Android's Paint, no renderer: each character is 6 wide.
package android.graphics;

public class Paint {
    public static class FontMetricsInt {}

    public float measureText(String text, int start, int end) { return (end - start) * 6f; }
}
