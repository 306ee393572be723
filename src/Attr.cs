/*
 * Holds game state in static fields that live across scene loads and are read by classes such as
 * GameOver and BGWater.
 */
using UnityEngine;

public class Attr {
	public static int score;
	public static int jumps;
	public static int attempt;
	public static bool isFullScreen;
	public static bool isMusic = true;
	public static bool isSound = true;
	public static int percent;
	public static int levelIndex = 5;
	public static bool isGameOver = true;
	public static int characterIndex;

}
