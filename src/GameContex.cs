/*
 * Static fields hold game-wide state shared across scenes: 6 starting lives, level 1 with next
 * level 2, score, coins and mode flags.
 */
using PriraDor;
using UnityEngine;

public class GameContex
{
	public static int numLifes = 6;

	public static int curLevel = 1;

	public static int nextLevel = 2;

	public static int numScore;

	public static int numCoin;

	public static bool admodShowReadyScene = true;

	public static bool isSupperMario;

	public static bool isShooting;

	public static bool isShield;
}
