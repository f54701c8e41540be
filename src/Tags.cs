/*
 * Holds tag names as constants that Box, Brick and the player scripts compare with gameObject.tag
 * and assign to objects. Each value must match a tag defined in the Unity project, because
 * assigning an undefined tag throws at runtime. "Player" is a substring of both form tags, which
 * is what lets Box match either form with Contains.
 */
using UnityEngine;

public class Tags : MonoBehaviour {
	public const string player= "Player";
	public const string growUpBox= "GrowUpBox"; 
	public const string invincibleBox= "InvincibleBox";
	public const string InvincibleStar = "InvincibleStar";
	public const string Bullet= "Bullet";
	public const string Mushroom= "Mushroom";
	public const string Curtain= "Curtain";
	public const string BigBox= "BigBox";
	public const string Coins= "Coins";
	public const string ReviveBox= "ReviveBox";
	public const string Player_Small= "Player_Small";
	public const string Player_Big= "Player_Big";
	public const string Brick="Brick";
	public const string Crocodile="Crocodile";
	public const string Canvas="Canvas";
	public const string Board="Board";
	public const string LiftBoard="LiftBoard";
	public const string CheckPoint="CheckPoint";
	public const string KillPlayerCollider= "KillPlayerCollider";

}
