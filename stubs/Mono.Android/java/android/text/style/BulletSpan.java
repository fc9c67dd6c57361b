// Stand-in for Android's BulletSpan.
package android.text.style;

public class BulletSpan {}
