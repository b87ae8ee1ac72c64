/*
 * Holds five public boolean flags set per object, with no behaviour of its own.
 */
using UnityEngine;

public class CardProperty : MonoBehaviour {
	public bool rightCard;
	public bool leftCard;
	public bool middleCard;
	public bool spareRightCard;
	public bool spareLeftCard;
}
