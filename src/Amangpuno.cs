/*
 * Declares a monster type that uses MonsterBase behaviour unchanged.
 */
using UnityEngine;

public class Amangpuno : MonsterBase
{	
}
