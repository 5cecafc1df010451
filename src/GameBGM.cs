/// <summary>
/// The first GameBGM persists across scene loads; later copies destroy themselves.
/// </summary>
public class GameBGM : SceneMusic<GameBGM>
{
}
