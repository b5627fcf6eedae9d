/// <summary>
/// Shared enums for audio, review, player state and wall size, plus the tk2d force-build interface
/// and tile flags.
/// </summary>
public enum AudioState {
  turnOff,
  turnOn,
}

public enum ReviewState {
  Off,
  On,
}

public enum STATUS {
  run,
  jump,
  stumble,
  crouch,
  die,
}

public enum WALL {
  l,
  m,
  s,
}

namespace tk2dRuntime {
  public interface ISpriteCollectionForceBuild {
    bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
    void ForceBuild();
  }
}

[System.Flags]
public enum tk2dTileFlags {
  None = 0,
  /// <summary>
  /// Each flag is a single bit (2^24, 2^25, 2^26), so the flags can be combined with OR.
  /// </summary>
  FlipX = 16777216,
  FlipY = 33554432,
  Rot90 = 67108864,
}
