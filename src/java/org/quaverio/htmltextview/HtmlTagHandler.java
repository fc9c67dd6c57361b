package org.quaverio.htmltextview;

import android.text.Editable;
import android.text.Html;
import android.text.Layout;
import android.text.Spanned;
import android.text.style.AlignmentSpan;
import android.text.style.BulletSpan;
import android.text.style.LeadingMarginSpan;
import android.text.style.StrikethroughSpan;
import android.text.style.TypefaceSpan;
import java.util.ArrayDeque;
import java.util.Deque;
import java.util.Locale;
import org.xml.sax.XMLReader;

/** Formats lists, code, centred and struck text and tables, the tags that Android's Html leaves to a TagHandler. */
public class HtmlTagHandler implements Html.TagHandler {
    public static final String LIST_ITEM = "HTML_TEXTVIEW_ESCAPED_LI_TAG";
    public static final String ORDERED_LIST = "HTML_TEXTVIEW_ESCAPED_OL_TAG";
    public static final String UNORDERED_LIST = "HTML_TEXTVIEW_ESCAPED_UL_TAG";
    private static final int INDENT = 20; // a nested item is in its parent's margin too

    /** The open lists, innermost first: the next number of an ordered list, 0 for an unordered one. */
    private final Deque<Integer> lists = new ArrayDeque<>();
    private final StringBuilder tableHtml = new StringBuilder();
    private int tableLevel;
    private ClickableTableSpan clickableTableSpan;
    private DrawTableLinkSpan drawTableLinkSpan;

    /** The marks that an opening tag leaves in the text for its closing tag to find. */
    public static class Ul {}
    public static class Ol {}
    public static class Code {}
    public static class Center {}
    public static class Strike {}
    public static class Table {}
    public static class Tr {}
    public static class Th {}
    public static class Td {}

    public void setClickableTableSpan(ClickableTableSpan clickableTableSpan) {
        this.clickableTableSpan = clickableTableSpan;
    }

    public void setDrawTableLinkSpan(DrawTableLinkSpan drawTableLinkSpan) {
        this.drawTableLinkSpan = drawTableLinkSpan;
    }

    @Override
    public void handleTag(boolean opening, String tag, Editable output, XMLReader xmlReader) {
        tag = tag.equalsIgnoreCase(UNORDERED_LIST) ? "ul" : tag.equalsIgnoreCase(ORDERED_LIST) ? "ol"
                : tag.equalsIgnoreCase(LIST_ITEM) ? "li" : tag.toLowerCase(Locale.ROOT);
        if (opening && tag.equals("table") && tableLevel++ == 0) {
            tableHtml.setLength(0);
        }
        boolean inTable = tableLevel > 0;
        if (inTable && opening) {
            tableHtml.append('<').append(tag).append('>');
        }
        int start = 0;
        switch (tag) {
            case "ul":
            case "ol":
                if (opening) {
                    lists.push(tag.equals("ol") ? 1 : 0);
                } else {
                    lists.pop();
                }
                break;
            case "li":
                Integer next = lists.peek();
                newLine(output);
                if (next == null || next == 0) {
                    mark(opening, output, new Ul(), new LeadingMarginSpan.Standard(INDENT), new BulletSpan());
                } else {
                    mark(opening, output, new Ol(), new LeadingMarginSpan.Standard(INDENT));
                    if (opening) {
                        lists.push(lists.pop() + 1);
                        output.append(next + ". ");
                    }
                }
                break;
            case "code":
                mark(opening, output, new Code(), new TypefaceSpan("monospace"));
                break;
            case "center":
                mark(opening, output, new Center(), new AlignmentSpan.Standard(Layout.Alignment.ALIGN_CENTER));
                break;
            case "s":
            case "strike":
            case "del":
                mark(opening, output, new Strike(), new StrikethroughSpan());
                break;
            case "table":
                newLine(output);
                start = mark(opening, output, new Table());
                break;
            case "tr":
                newLine(output);
                mark(opening, output, new Tr());
                break;
            case "th":
            case "td":
                if (opening && output.length() > 0 && output.charAt(output.length() - 1) != '\n') {
                    output.append(" ");
                }
                start = mark(opening, output, tag.equals("th") ? new Th() : new Td());
                if (!opening) {
                    tableHtml.append(output.subSequence(start, output.length()));
                }
                break;
        }
        if (inTable && !opening) {
            tableHtml.append("</").append(tag).append('>');
            if (tag.equals("table") && --tableLevel == 0) {
                endTable(output, start);
            }
        }
    }

    private void endTable(Editable output, int start) {
        if (drawTableLinkSpan != null) {
            output.setSpan(drawTableLinkSpan.newInstance(), start, output.length(), Spanned.SPAN_EXCLUSIVE_EXCLUSIVE);
        }
        if (clickableTableSpan != null) {
            ClickableTableSpan span = clickableTableSpan.newInstance();
            span.setTableHtml(tableHtml.toString());
            output.setSpan(span, start, output.length(), Spanned.SPAN_EXCLUSIVE_EXCLUSIVE);
        }
    }

    private static void newLine(Editable output) {
        if (output.length() > 0 && output.charAt(output.length() - 1) != '\n') {
            output.append("\n");
        }
    }

    /** Leaves the mark at an opening tag; at the closing one, sets the spans from the mark to the end. Gives where the mark stood. */
    private static int mark(boolean opening, Editable output, Object mark, Object... spans) {
        int end = output.length();
        if (opening) {
            output.setSpan(mark, end, end, Spanned.SPAN_MARK_MARK);
            return end;
        }
        Object[] marks = output.getSpans(0, end, mark.getClass());
        Object last = marks[marks.length - 1];
        int start = output.getSpanStart(last);
        output.removeSpan(last);
        for (int i = 0; i < spans.length && start < end; i++) {
            output.setSpan(spans[i], start, end, Spanned.SPAN_EXCLUSIVE_EXCLUSIVE);
        }
        return start;
    }
}
