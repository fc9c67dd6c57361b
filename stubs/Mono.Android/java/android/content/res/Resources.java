// Stand-in for Android's Resources: the drawables of an app, numbered in name order.
package android.content.res;

import android.graphics.drawable.Drawable;
import java.io.File;
import java.io.FileInputStream;
import java.io.IOException;
import java.util.Arrays;

public class Resources {
    private static final int DRAWABLE = 0x7f020000;
    private final File dir;
    private final String[] names;

    public Resources(File dir) {
        this.dir = dir;
        names = dir.list() == null ? new String[0] : dir.list();
        Arrays.sort(names);
    }

    public int getIdentifier(String name, String defType, String defPackage) {
        for (int i = 0; i < names.length && defType.equals("drawable"); i++) {
            if (names[i].split("\\.")[0].equals(name)) return DRAWABLE + i;
        }
        return 0;
    }

    public Drawable getDrawable(int id) {
        try {
            return Drawable.createFromStream(new FileInputStream(new File(dir, names[id - DRAWABLE])), null);
        } catch (IOException e) {
            throw new IllegalStateException(e);
        }
    }
}
