/*
 * Skill bit flags, each a distinct power of two, so they combine with bitwise OR.
 */
using UnityEngine;

//0000 0000 0000 0000
	
public class Global {

	public Global ()
	{
	}
	
	public const int ADD_TOP_SPEED_SKILL = 1;
	public const int ADD_BOOST_SKILL = 2;
	public const int ADD_FIRST_SKILL = 4;
	public const int ADD_JUMP_HIGHER_SKILL = 8;
}
