/*
 * Game modes as an enum whose explicit integer values are spaced ten apart.
 */
using UnityEngine;

public enum EGAME_TYPE
{
	GAME_WRITE = 0,
	GAME_READ = 10,
	GAME_LEARN = 20,
	GAME_WRITE_GRID = 30,
	GAME_READ_FIND = 40
}
