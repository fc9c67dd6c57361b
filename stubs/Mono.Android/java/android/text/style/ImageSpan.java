// Stand-in for Android's ImageSpan.
package android.text.style;

import android.graphics.drawable.Drawable;

public class ImageSpan {
    public ImageSpan(Drawable drawable) {}
}
