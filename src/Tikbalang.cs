/*
 * A MonsterBase subclass that adds only an empty public constructor.
 */
using UnityEngine;

public class Tikbalang : MonsterBase {

	public Tikbalang () {}

}
