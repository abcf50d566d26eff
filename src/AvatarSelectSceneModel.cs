/*
 * Data provider whose one field names the scene to exit to.
 */
using cardinal;
using solnerex.core.data.providers;

public class AvatarSelectSceneModel : DataProvider {
    public SceneName ExitToScene;
}
