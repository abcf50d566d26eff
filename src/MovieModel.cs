/*
 * Data provider holding the names of a movie's audio and texture, along with a scene to return to.
 */
using solnerex.core.data.providers;

public class MovieModel : DataProvider
{
    public cardinal.SceneName SceneToReturnTo;
    public string MovieAudio;
    public string MovieTexture;
}
