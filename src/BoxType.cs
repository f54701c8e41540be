/// <summary>
/// Kinds of item box: coin, grow, invincible, big, revive.
/// </summary>
public enum BoxType {
    OneCoinBox,
    GrowUpBox,
    InvincibleBox,
    BigBox,
    ReviveBox
}
