// Stand-in for Android's SpannableStringBuilder: a text that grows at its end, and its spans.
package android.text;

import java.lang.reflect.Array;
import java.util.ArrayList;
import java.util.LinkedHashMap;
import java.util.Map;

public class SpannableStringBuilder implements Editable {
    private final StringBuilder text = new StringBuilder();
    private final Map<Object, int[]> spans = new LinkedHashMap<>();

    public SpannableStringBuilder append(CharSequence s) {
        text.append(s);
        return this;
    }

    public void setSpan(Object what, int start, int end, int flags) {
        spans.put(what, new int[] {start, end});
    }

    public void removeSpan(Object what) { spans.remove(what); }

    public <T> T[] getSpans(int start, int end, Class<T> kind) {
        ArrayList<Object> found = new ArrayList<>();
        spans.forEach((span, r) -> {
            boolean touches = r[0] != r[1] && start != end && (r[0] == end || r[1] == start);
            if (r[0] <= end && r[1] >= start && !touches && kind.isInstance(span)) found.add(span);
        });
        return found.toArray((T[]) Array.newInstance(kind, 0));
    }

    public int getSpanStart(Object tag) { return spans.get(tag)[0]; }

    public int getSpanEnd(Object tag) { return spans.get(tag)[1]; }

    public int length() { return text.length(); }

    public char charAt(int index) { return text.charAt(index); }

    public CharSequence subSequence(int start, int end) { return text.subSequence(start, end); }

    public String toString() { return text.toString(); }
}
