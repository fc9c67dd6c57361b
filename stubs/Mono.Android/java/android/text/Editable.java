// Stand-in for Android's Editable, with the members of Spannable that it adds to Spanned.
package android.text;

public interface Editable extends Spanned {
    Editable append(CharSequence text);

    void setSpan(Object what, int start, int end, int flags);

    void removeSpan(Object what);
}
