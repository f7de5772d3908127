/*
 * Holds per-character values set in the Inspector: a base score, a rarity, a character type string
 * and one rarity bonus each for yen, dollar and euro. These are read and written through plain
 * get/set methods and properties, and GetRarityBonus picks the bonus that matches a currency.
 */
using UnityEngine;

public class CharacterParameter : MonoBehaviour 
{
	[SerializeField]
	private int score;

	[SerializeField]
	private int rarity;

	[SerializeField]
	private int rarityBonusYen;

	[SerializeField]
	private int rarityBonusDollar;

	[SerializeField]
	private int rarityBonusEuro;

	/// <summary>
	/// An empty string means no type; Fountain then skips the per-type point count and the
	/// achievement report.
	/// </summary>
	[SerializeField]
	private string charaType = "";

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public int GetScore()
	{
		return score;
	}
	public void SetScore(int value)
	{
		score = value;
	}

	public int Rarity
	{
		get
		{
			return rarity;
		}
		set
		{
			rarity = value;
		}
	}
	public string GetCharacterType()
	{
		return charaType;
	}
	public void SetCharacterType(string type)
	{
		charaType = type;
	}

	public int RarityBonusYen
	{
		get
		{
			return rarityBonusYen;
		}
		set
		{
			rarityBonusYen = value;
		}
	}
	public int RarityBonusDollar
	{
		get
		{
			return rarityBonusDollar;
		}
		set
		{
			rarityBonusDollar = value;
		}
	}
	public int RarityBonusEuro
	{
		get
		{
			return rarityBonusEuro;
		}
		set
		{
			rarityBonusEuro = value;
		}
	}

    /// <summary>
    /// Maps the currency to its bonus field. Any CurrencyType other than Yen, Dollar or Euro falls
    /// through and returns 0.
    /// </summary>
    public int GetRarityBonus(CurrencyType type)
    {
        int bonus = 0;
        if (type == CurrencyType.Yen)
        {
			bonus = this.RarityBonusYen;

        }
        else if (type == CurrencyType.Dollar)
        {
			bonus = this.RarityBonusDollar;
        }
        else if (type == CurrencyType.Euro)
        {
			bonus = this.RarityBonusEuro;
        }
        return bonus;
    }
}
