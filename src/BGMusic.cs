/// <summary>
/// The EnterName scene's music component; its behaviour comes from SceneMusic.
/// </summary>
public class BGMusic : SceneMusic<BGMusic>
{
}
