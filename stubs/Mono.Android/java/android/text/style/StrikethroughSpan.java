// Stand-in for Android's StrikethroughSpan.
package android.text.style;

public class StrikethroughSpan {}
