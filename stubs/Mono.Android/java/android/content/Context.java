// Stand-in for Android's Context: an app over a folder holding res/drawable/ and assets/.
package android.content;

import android.content.res.AssetManager;
import android.content.res.Resources;
import java.io.File;

public class Context {
    private final File dir;

    public Context(String appDir) { dir = new File(appDir); }

    public Resources getResources() { return new Resources(new File(dir, "res/drawable")); }

    public AssetManager getAssets() { return new AssetManager(new File(dir, "assets")); }

    public String getPackageName() { return dir.getName(); }
}
