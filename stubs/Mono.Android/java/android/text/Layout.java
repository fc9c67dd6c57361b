// Stand-in for Android's Layout.
package android.text;

public class Layout {
    public enum Alignment { ALIGN_CENTER }
}
