// Stand-in for Android's Html on the JDK's SAX parser: it takes br and img, the TagHandler all other tags.
package android.text;

import android.graphics.drawable.Drawable;
import android.text.style.ImageSpan;
import java.io.StringReader;
import javax.xml.parsers.SAXParserFactory;
import org.xml.sax.Attributes;
import org.xml.sax.InputSource;
import org.xml.sax.XMLReader;
import org.xml.sax.helpers.DefaultHandler;

public class Html {
    public interface ImageGetter {
        Drawable getDrawable(String source);
    }

    public interface TagHandler {
        void handleTag(boolean opening, String tag, Editable output, XMLReader xmlReader);
    }

    public static Spanned fromHtml(String source, ImageGetter imageGetter, TagHandler tagHandler) {
        SpannableStringBuilder out = new SpannableStringBuilder();
        try {
            XMLReader reader = SAXParserFactory.newInstance().newSAXParser().getXMLReader();
            reader.setContentHandler(new DefaultHandler() {
                public void startElement(String uri, String localName, String tag, Attributes attributes) {
                    if (tag.equals("br")) {
                        out.append("\n");
                    } else if (tag.equals("img")) {
                        Drawable d = imageGetter.getDrawable(attributes.getValue("src"));
                        out.append("\uFFFC");
                        if (d != null) out.setSpan(new ImageSpan(d), out.length() - 1, out.length(), Spanned.SPAN_EXCLUSIVE_EXCLUSIVE);
                    } else {
                        tagHandler.handleTag(true, tag, out, reader);
                    }
                }

                public void endElement(String uri, String localName, String tag) {
                    if (!tag.equals("br") && !tag.equals("img")) tagHandler.handleTag(false, tag, out, reader);
                }

                public void characters(char[] ch, int start, int length) {
                    out.append(new String(ch, start, length).replaceAll("\\s+", " "));
                }
            });
            reader.parse(new InputSource(new StringReader("<html>" + source + "</html>")));
        } catch (Exception e) {
            throw new RuntimeException(e);
        }
        return out;
    }
}
