/// <summary>
/// The music and sounds the game plays; each is the clip Sounds/&lt;name&gt;.
/// </summary>
public enum SoundID
{
    BGM_MENU,
    BGM_CLEAR,
    SE_27,
    SE_CLEAR,
}
