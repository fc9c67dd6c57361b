package org.quaverio.htmltextview;

import android.text.style.ClickableSpan;

/** Holds the HTML of one table; what a tap on it does is the app's subclass's. */
public abstract class ClickableTableSpan extends ClickableSpan {
    protected String tableHtml;

    public abstract ClickableTableSpan newInstance();

    public void setTableHtml(String tableHtml) {
        this.tableHtml = tableHtml;
    }
}
