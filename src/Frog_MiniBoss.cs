/// <summary>
/// Small frog spawned by Frog_Boss_Manager; it walks, is stomped and dies (Kill) as the egg boss's
/// minion does.
/// </summary>
public class Frog_MiniBoss : Egg_MiniBoss {
}
