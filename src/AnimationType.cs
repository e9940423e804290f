/// <summary>
/// Clips AnimationController can play.
/// </summary>
public enum AnimationType { idle, walk, run, fire, reload, hit1, die }
