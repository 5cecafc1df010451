/// <summary>
/// The first MNGameBGM persists between scenes; later copies remove themselves immediately.
/// </summary>
public class MNGameBGM : SceneMusic<MNGameBGM>
{
}
