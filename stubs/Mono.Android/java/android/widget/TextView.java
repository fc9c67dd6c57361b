// Stand-in for Android's TextView.
package android.widget;

import android.content.Context;

public class TextView {
    private final Context context;

    public TextView(Context context) { this.context = context; }

    public Context getContext() { return context; }
}
