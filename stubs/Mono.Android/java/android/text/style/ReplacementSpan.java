// Stand-in for Android's ReplacementSpan.
package android.text.style;

public abstract class ReplacementSpan {}
