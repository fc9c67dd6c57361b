// Stand-in for Android's ClickableSpan.
package android.text.style;

public abstract class ClickableSpan {}
