/// <summary>
/// Scene ids the login flow switches to.
/// </summary>
public static class GameSceneConstants
{
    public const short IMPLOBBYSCENE = 3;
    public const short TEENPATTIGAMEPLAYSCENE = 5;
    public const short RUMMYGAMEPLAYSCENE = 7;
    public const short POKERGAMEPLAYSCENE = 9;
    public const int UCMAINLOBBYSCENE_TP = 0;
}
