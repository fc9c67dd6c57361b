// Stand-in for Android's AssetManager: the files under an app's assets/.
package android.content.res;

import java.io.File;
import java.io.FileInputStream;
import java.io.IOException;
import java.io.InputStream;

public class AssetManager {
    private final File dir;

    public AssetManager(File dir) { this.dir = dir; }

    public InputStream open(String fileName) throws IOException { return new FileInputStream(new File(dir, fileName)); }
}
