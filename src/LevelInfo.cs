/*
 * Holds one level's data: its name, a state code, three star values that are summed for display,
 * and an unlock price in stars.
 */
using UnityEngine;

public class LevelInfo {
    public string name { get; set; }
    public int state { get; set; }
    public int star1 { get; set; }
    public int star2 { get; set; }
    public int star3 { get; set; }
    public int price { get; set; }
}
