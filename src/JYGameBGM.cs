/// <summary>
/// The first JYGameBGM outlives scene loads; any later copy destroys itself.
/// </summary>
public class JYGameBGM : SceneMusic<JYGameBGM>
{
}
