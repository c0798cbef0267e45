/// <summary>
/// Scene ids used by the deals rummy tournament popups.
/// </summary>
public enum SceneNames
{
    RUMMY_GAME_SCENE = 7,
    TOURNAMENT_LOBBY_SCENE = 10
}
