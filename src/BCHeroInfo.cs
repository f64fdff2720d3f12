/*
 * Loads hero rows into a keyed IFHero table through BCInfo.
 */
using UnityEngine;

public class BCHeroInfo : BCInfo<IFHero>
{

}
