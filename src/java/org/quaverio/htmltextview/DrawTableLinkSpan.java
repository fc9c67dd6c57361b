package org.quaverio.htmltextview;

import android.graphics.Canvas;
import android.graphics.Paint;
import android.text.style.ReplacementSpan;

/** Draws a link text in place of a table. */
public class DrawTableLinkSpan extends ReplacementSpan {
    protected String tableLinkText = "[tap for table]";

    public DrawTableLinkSpan newInstance() {
        DrawTableLinkSpan span = new DrawTableLinkSpan();
        span.tableLinkText = tableLinkText;
        return span;
    }

    public int getSize(Paint paint, CharSequence text, int start, int end, Paint.FontMetricsInt fm) {
        return (int) paint.measureText(tableLinkText, 0, tableLinkText.length());
    }

    public void draw(Canvas canvas, CharSequence text, int start, int end, float x, int top, int y, int bottom, Paint paint) {
        canvas.drawText(tableLinkText, 0, tableLinkText.length(), x, y, paint);
    }
}
