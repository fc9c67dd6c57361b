// Stand-in for Android's Canvas, no renderer: it draws nothing.
package android.graphics;

public class Canvas {
    public void drawText(String text, int start, int end, float x, float y, Paint paint) {}
}
