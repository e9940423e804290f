/// <summary>
/// Where an enemy stands in its cover flow: Fire at the firing point, Safe at the safe point.
/// </summary>
public enum CoverStatus { None, Busy, Fire, Safe }
