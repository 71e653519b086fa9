/// <summary>
/// Kind of game being played. single, local and mixedComputer are one value: a human against the
/// computer on this device.
/// </summary>
public enum GameState
{
    single,
    local = single,
    mixedComputer = single,
    localTwoPlayer,
    localFourPlayer,
    internetTwoPlayer,
    internetFourPlayer
}
