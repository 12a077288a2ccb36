using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads a localised ability table from a Resources CSV in Awake and again on each language change.
/// It builds description text by putting a level's value in place of '#', and fills
/// AbilityDescription values from the table. The row index is the ability ID, and its columns
/// include activation, effect, category, upgrading, #LVL1 to #LVL5, and staticValue1 and
/// staticValue2.
/// </summary>
public class RPGManager : Singleton<RPGManager> {

	public GameObject abilityTutorialPrefab;
	//RPG.csv / abilityDesc
	private List<Dictionary<string, object>> CSVdata;

	/// <summary>
	/// NonSerialized, so these five-entry arrays always come from code and not from saved inspector
	/// data.
	/// </summary>
	[NonSerialized]
	public int[] expNeeded = new int[] { 50, 100, 150, 200, 300 };
	[NonSerialized]
	public int[] coinsAwarded = new int[] { 10, 20, 30, 40, 50 };

	private void OnEnable() {
		// Each language change reloads the CSV for the new language through OnLocalize.
		LocalizationManager.instance.OnChangeLanguage += OnLocalize;
	}

	private void OnDisable() {
		LocalizationManager.instance.OnChangeLanguage -= OnLocalize;
	}

	private void OnLocalize() {
		TextAsset file = Resources.Load<TextAsset>("RPG/RPG_" + LocalizationManager.instance.GetLang());
		CSVdata = CSVReader.Read(file);
	}

	public override void Awake() {
		base.Awake();

		TextAsset file = Resources.Load<TextAsset>("RPG/RPG_" + LocalizationManager.instance.GetLang());
		CSVdata = CSVReader.Read(file);
	}

	/// <summary>
	/// Only one text gets its '#' replaced: activation is checked first, and if it has one, a '#'
	/// in effect stays as it is. For example, activation "" and effect "Heal #" with #LVL2 = 20 at
	/// level 2 gives "Heal 20".
	/// </summary>
	public string GetDescription(int abilityID, int characterLevel) {
		string active = (string)CSVdata[abilityID]["activation"];
		string effect = (string)CSVdata[abilityID]["effect"];

		if(active.Contains("#")) {
			active = active.Replace("#", CSVdata[abilityID]["#LVL" + characterLevel].ToString());
		}
		else if(effect.Contains("#")) {
			effect = effect.Replace("#", CSVdata[abilityID]["#LVL" + characterLevel].ToString());
		}

		if(string.IsNullOrEmpty(active)) {
			return effect;
		}

		// Joins both parts with the localised word for "and" between them.
		return active + " " + LocalizationManager.instance.GetWord("and") + " " + effect;
	}

	public string GetEffectText(int abilityID, int characterLevel) {
		string effect = (string)CSVdata[abilityID]["effect"];

		if(effect.Contains("#")) {
			effect = effect.Replace("#", CSVdata[abilityID]["#LVL" + characterLevel].ToString());
		}
		return effect;
	}

	public AbilityDescription GetAbility(int abilityID, int characterLevel) {
		// The tutorial prefab is created on every call while TAbility is 0 or unset; nothing here
		// changes that key.
		int tAbility = PlayerPrefs.GetInt("TAbility", 0);
		if(tAbility == 0) {
			Instantiate(abilityTutorialPrefab);
		}
			

		AbilityDescription ability = new AbilityDescription();

		//Category
		ability.category = (AbilityCategory)System.Enum.Parse(typeof(AbilityCategory), (string)CSVdata[abilityID]["category"]);

		//Upgrading
		ability.upgrading = (AbilityUpgrading)System.Enum.Parse(typeof(AbilityUpgrading), (string)CSVdata[abilityID]["upgrading"]);

		//Values
		float[] level = new float[] { System.Convert.ToSingle(CSVdata[abilityID]["#LVL1"]), System.Convert.ToSingle(CSVdata[abilityID]["#LVL2"]), System.Convert.ToSingle(CSVdata[abilityID]["#LVL3"]), System.Convert.ToSingle(CSVdata[abilityID]["#LVL4"]), System.Convert.ToSingle(CSVdata[abilityID]["#LVL5"]) };
		// Enum.Parse above and Convert.ToSingle here throw if a cell does not match an enum name
		// or a number.
		float staticValue1 = System.Convert.ToSingle(CSVdata[abilityID]["staticValue1"]);
		float staticValue2 = System.Convert.ToSingle(CSVdata[abilityID]["staticValue2"]);

		// characterLevel 1–5 picks level[0–4], and other values throw. For example, with Duration
		// at level 3, duration is #LVL3, triggerAmount is staticValue1 and effect is staticValue2.
		// An unmatched upgrading value leaves all three at their defaults.
		switch(ability.upgrading) {
		case AbilityUpgrading.Duration:
			ability.duration = level[characterLevel - 1];
			ability.triggerAmount = staticValue1;
			ability.effect = staticValue2;
			break;
		case AbilityUpgrading.TriggerNumber:
			ability.duration = staticValue1;
			ability.triggerAmount = level[characterLevel - 1];
			ability.effect = staticValue2;
			break;
		case AbilityUpgrading.Effect:
			ability.duration = staticValue2;
			ability.triggerAmount = staticValue1;
			ability.effect = level[characterLevel - 1];
			break;
		default:
			break;
		}

		return ability;
	}

}
