/// <summary>
/// A coin is either a plain trigger or uses a rigidbody.
/// </summary>
public enum CoinsType {
    //普通的触发金币
    Normal,
    UseRigidbody
}
