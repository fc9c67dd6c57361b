// Stand-in for Android's TypefaceSpan.
package android.text.style;

public class TypefaceSpan {
    public TypefaceSpan(String family) {}
}
