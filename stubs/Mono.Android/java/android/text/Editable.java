// Stand-in for Android's Editable, with Spannable's members.
package android.text;

public interface Editable extends Spanned {
    Editable append(CharSequence text);

    void setSpan(Object what, int start, int end, int flags);

    void removeSpan(Object what);
}
