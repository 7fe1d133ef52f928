/*
 * Enumerates six helicopter types; NumberOfChopperTypes equals their count, and Invalid follows
 * it.
 */
using UnityEngine;

public class ChopperHandler {
	public enum ChopperType {
		Beginner,
		DualRotor,
		Pro,
		UFO,
		Attack,
		SuperPro,
		NumberOfChopperTypes,
		Invalid,
	};
	
}
