/*
 * Plain data holders for food costs, material upgrades and kitchen upgrades, plus enums for
 * kitchen upgrade kinds and guest types; GTYPE numbering starts at 1, not 0.
 */
using UnityEngine;
using UnityEngine.UI;
public struct FoodCost{
	public int m_Type;
	public string m_Name;
	public string m_FileName;
	public int m_Coin;
	public int m_Supply;
}
public struct MatUpgrade{
	public int Level;
	public string m_Name;
	public string m_Content;
	public int m_NeedStar;
}
public struct KitUpgrade {
	public int m_Coin;
	public int m_Cash;
	public int m_needLevel;
	public int m_GiveNow;
	public int m_GiveAfter;
}
enum KITCHENUPGRADE {
	DrinkCream,
	DrinkJuice,
	DrinkPorka,
	FortuneCat,
	Snack,
	Telephone,
	Kitchen,
};
enum GTYPE {
	boy = 1,
	girl = 2,
	oldman = 3,
	oldlady = 4,
	uncle = 5,
	jgirl = 6,
	samurai = 7,
	specialman = 8,
}
