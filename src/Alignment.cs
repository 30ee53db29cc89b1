/// <summary>
/// Screen corner a HUD item is drawn in. LevelManager keeps one per item.
/// </summary>
public enum Alignment {
  UpperLeft,
  UpperRight,
  LowerLeft,
  LowerRight
}
