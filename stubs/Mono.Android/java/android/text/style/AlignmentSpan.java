// Stand-in for Android's AlignmentSpan.
package android.text.style;

import android.text.Layout;

public interface AlignmentSpan {
    class Standard implements AlignmentSpan {
        public Standard(Layout.Alignment align) {}
    }
}
