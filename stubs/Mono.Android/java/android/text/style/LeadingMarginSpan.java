// Stand-in for Android's LeadingMarginSpan.
package android.text.style;

public interface LeadingMarginSpan {
    class Standard implements LeadingMarginSpan {
        public Standard(int every) {}
    }
}
