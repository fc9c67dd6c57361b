// Stand-in for Android's Drawable: an image decoded with javax.imageio.
package android.graphics.drawable;

import android.graphics.Rect;
import java.awt.image.BufferedImage;
import java.io.IOException;
import java.io.InputStream;
import javax.imageio.ImageIO;

public class Drawable {
    private final BufferedImage image;
    private final Rect bounds = new Rect();

    private Drawable(BufferedImage image) { this.image = image; }

    public static Drawable createFromStream(InputStream is, String srcName) {
        try (is) {
            BufferedImage image = ImageIO.read(is);
            return image == null ? null : new Drawable(image);
        } catch (IOException e) {
            return null;
        }
    }

    public int getIntrinsicWidth() { return image.getWidth(); }

    public int getIntrinsicHeight() { return image.getHeight(); }

    public Rect getBounds() { return bounds; }

    public void setBounds(int left, int top, int right, int bottom) {
        bounds.left = left;
        bounds.top = top;
        bounds.right = right;
        bounds.bottom = bottom;
    }
}
