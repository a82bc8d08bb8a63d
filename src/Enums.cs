/// <summary>
/// Game-wide enums. Where the code casts ints (saved prefs, sprite and skin arrays) the order
/// matters.
/// </summary>
public enum GAME_STATE { IDLE, PLAYING, PAUSE, WIN, LOSE, TUTORIAL }

public enum CHAR_TYPE { PLAYER, ENEMY }

public enum CHAR_STATE { IDLE, FIRE, FREEZE, POSION, DEAD }

public enum TYPE_COLLISION { NULL, HEAD, BODY, LEFT_HAND, RIGHT_HAND, LEFT_LEG, RIGHT_LEG }

/// <summary>
/// Null is the empty arrow slot and its icon index.
/// </summary>
public enum TYPE_ARROW { Default = 0, Explosion = 1, Fire = 2, Freeze = 3, Posion = 4, Null = 5 }

public enum TYPE_ENEMY { ARCHER = 0, TANKER, MAGIC }

/// <summary>
/// Shield is 0, so a player with no saved armour gets nothing from AddItem.
/// </summary>
public enum ItemType { Shield = 0, Apple = 1, ArmorHead1 = 2, ArmorHead2, ArmorHead3, ArmorHead4, ArmorHead5, ArmorHead6, Limit }

/// <summary>
/// Index of each part's sprite in a Skin.
/// </summary>
public enum PART_BODY
{
    HEAD, LEFT_ARM, LEFT_HAND1, LEFT_HAND2, LEFT_FINGER, RIGHT_ARM, RIGHT_HAND1, RIGHT_HAND2, BODY,
    LEFT_LEG, LEFT_BOT_LEG, LEFT_FOOT, RIGHT_LEG, RIGHT_BOT_LEG, RIGHT_FOOT
}

public enum BowType { Bow1, Bow2, Bow3 }

public enum SkinType { Char1 }

public enum SoundType { Click, GameOver, arrowSwoosh, bg, dead }

public enum GameMode { }
