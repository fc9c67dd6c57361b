// Stand-in for Android's LeadingMarginSpan.
package android.text.style;

public interface LeadingMarginSpan {
    int getLeadingMargin(boolean first);

    class Standard implements LeadingMarginSpan {
        private final int margin;

        public Standard(int every) { margin = every; }

        @Override
        public int getLeadingMargin(boolean first) { return margin; }
    }
}
