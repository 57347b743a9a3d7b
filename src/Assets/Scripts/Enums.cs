/// <summary>
/// Named states for buttons, landing quality, lobby, locale, music, player and wagon movement, and
/// whale moves; TheRussianJudge.DeathMethod scores the Landing values.
/// </summary>
public enum ButtonType { LoadLevel, Scores, Quit, Back, Pause };

public enum Landing { Stuck, AlmostStuck, Flubbed };
enum LobbyMode { Regular, Scores, Swarm };

public enum Locale { Australia, Atlantic, Oregon };

public enum MusicMode { Lobby, Credits, Game, None };

public enum PlayerMoveMode { Jumping, Falling, Diving, Surfacing, Swimming, Dying };
public enum WagonState { Floating, Flying, Falling, Diving, Dead };

enum WhaleMovement { Jump, JumpFlip, Fall, Swim, Die };
