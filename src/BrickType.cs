/// <summary>
/// Whether a brick can be broken or stays whole.
/// </summary>
public enum BrickType {
    CanDestroy,
    NotDestroy
}
