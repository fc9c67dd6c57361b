// Stand-in for Android's Spanned.
package android.text;

public interface Spanned extends CharSequence {
    int SPAN_MARK_MARK = 0x11;
    int SPAN_EXCLUSIVE_EXCLUSIVE = 0x21;

    <T> T[] getSpans(int start, int end, Class<T> kind);

    int getSpanStart(Object tag);

    int getSpanEnd(Object tag);
}
