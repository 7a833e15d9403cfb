/*
 * Keeps the game's achievement definitions in one shared table of AchievementClass records and
 * keeps their live progress values current. In Awake the first instance becomes the static
 * Instance. Then CreateAchievements builds eighteen entries and reads their stats once. Each entry
 * holds parallel arrays indexed by condition: the stat name to read, the threshold, the latest
 * value read and a comparison code. UpdateCompareValues looks up each pending stat through
 * GetValue. The save and load methods move each entry's unlock flag, met-condition count and
 * progress index to and from PlayerPrefs, under keys derived from the entry name.
 */
using UnityEngine;
public class AllAchievements : MonoBehaviour {

	/// <summary>
	/// Filled by CreateAchievements in Awake. NewAchievementManager reads these entries and changes
	/// them in place every frame.
	/// </summary>
	public AchievementClass[] _achievements;

	/// <summary>
	/// Other scripts reach the table through this reference, so it has to be set before their Start
	/// or Update runs.
	/// </summary>
	public static AllAchievements Instance = null;

	void Awake () {
		 if(Instance == null)
		 {
		         Instance = this;
		 }
		 else if(Instance != this)
		 {
			 	// A later copy destroys its own GameObject and leaves Instance pointing at the
			 	// first one.
			 	Destroy(gameObject);
		 }

		// Builds the table in Awake, before any Start method runs. This lets the manager's Start
		// load saved progress into entries that already exist.
		CreateAchievements ();

	}



	/// <summary>
	/// Writes three integers per entry: the unlock flag under the plain name, the met-condition
	/// count under the name plus "Properties", and the progress index under the name plus
	/// "IterationInt". Entry names must stay unique and unchanged, or progress is written to or
	/// read from the wrong key.
	/// </summary>
	public void SaveAchievementStatuses(){
		
		for (int i = 0; i <_achievements.Length; i++) {
						PlayerPrefs.SetInt (_achievements [i]._name, _achievements [i]._unlockValue);
						PlayerPrefs.SetInt (_achievements [i]._name + "Properties", _achievements [i]._activatedProperties);
					PlayerPrefs.SetInt (_achievements [i]._name + "IterationInt", _achievements [i]._iterationInt);

				
		}
	}
	/// <summary>
	/// Reads the keys written by SaveAchievementStatuses, and each one defaults to 0 when absent,
	/// so a first run starts every entry locked at index 0. It changes only the progress fields, so
	/// CreateAchievements must have built the array first.
	/// </summary>
	public void LoadAchievementStatuses(){


		for (int i = 0; i <_achievements.Length; i++) {
			_achievements [i]._unlockValue = PlayerPrefs.GetInt (_achievements [i]._name, 0);
			_achievements [i]._activatedProperties = PlayerPrefs.GetInt (_achievements [i]._name + "Properties", 0);
			_achievements [i]._iterationInt = PlayerPrefs.GetInt (_achievements [i]._name + "IterationInt", 0);
		}
	}


	/// <summary>
	/// Refreshes only conditions from _iterationInt onward, because met conditions are swapped
	/// below that index. The loop is bounded by _neededValue.Length, so the per-condition arrays
	/// must all have that length.
	/// </summary>
	public void UpdateCompareValues(){
		for (int i = 0; i < _achievements.Length; i++) {
			for (int j = _achievements[i]._iterationInt; j < _achievements[i]._neededValue.Length; j++) {
				_achievements[i]._compareValue[j] = GetValue (_achievements[i]._compareValueName[j]);
			}
		}
	}

	/// <summary>
	/// Maps a stat name to its current value through exact, case-sensitive string matches.
	/// </summary>
	float GetValue(string _valueName){
		if (_valueName == "EasyScore")
						return GameMgrPasser.instance._easyScore;
		if (_valueName == "MediumScore")
						return GameMgrPasser.instance._mediumScore;
		if (_valueName == "HardScore")
			return GameMgrPasser.instance._hardScore;

		if (_valueName == "VikingScore")
						return GameMgrPasser.instance._vikingScore;
		if (_valueName == "CollectiveScore")
			return GameMgrPasser.instance._collectiveScore;
		if (_valueName == "KilledEnemies")
			return GameMgrPasser.instance.killedEnemies;
		if (_valueName == "MaxScore")
			return GameMgrPasser.instance.maxScore;
		if (_valueName == "Multiplier")
						return GameMgrPasser.instance.multiplier;

		// This one name reads from GameManager instead of GameMgrPasser.
		if (_valueName == "BubbleScore")
			return GameManager.Instance.bubblescore;
		if (_valueName == "ProjectileCount")
						return GameMgrPasser.instance.projectileCount;
		if (_valueName == "ShotProjectiles")
						return GameMgrPasser.instance.shotProjectiles;
		if (_valueName == "MushroomsInRun")
						return GameMgrPasser.instance._mushroomsInRun;
		if (_valueName == "MushroomTotalAmount")
						return GameMgrPasser.instance._mushroomAmountTotal;
		if (_valueName == "PlanetPhaseAmount")
						return GameMgrPasser.instance._planetPhaseAmounts;
		if (_valueName == "BerserkAmountInRun")
						return GameMgrPasser.instance._berserkAmountInRun;
		if (_valueName == "EnemiesKilledTotal")
						return GameMgrPasser.instance._enemiesKilledTotal;
			if (_valueName == "BubbleScoreTotal")
			return GameMgrPasser.instance._bubbleScoreTotal;

		
		// An unmatched name falls through to 0, so an "at least" condition with a positive
		// threshold stays unmet.
		return 0;
	}

	/// <summary>
	/// Replaces the whole array with fresh entries whose progress fields are zero.
	/// LoadAchievementStatuses has to run afterwards to restore saved state.
	/// </summary>
	public void CreateAchievements (){
		// Every entry below has one condition, op code 2 (at least the threshold) and priority
		// off. For example, entry 9 is met once EnemiesKilledTotal reaches 1000.
		_achievements = new AchievementClass[18];
		_achievements [0] = new AchievementClass{ _name = "The Svaag Awakens", _gpid = "YOUR_ACHIEVEMENT_ID_00",_desc="Kill 10 Enemies", _score = 10,_compareValueName = new string[]{"EnemiesKilledTotal" }, _neededValue = new float[]{10}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2} };
		_achievements [1] = new AchievementClass{ _name = "Some make you full, some make you dream" ,_gpid = "YOUR_ACHIEVEMENT_ID_01",_desc="Collect 10 mushrooms", _score = 10, _compareValueName = new string[]{ "MushroomTotalAmount"}, _neededValue = new float[]{10}, _compareValue = new float[1], _priorityForFirstValue=false , _opValue = new int[]{2}};
		_achievements [2] = new AchievementClass{ _name = "Lactose Intolerance",_gpid = "YOUR_ACHIEVEMENT_ID_02",_desc="Collect 100 bubbles", _score = 10, _compareValueName = new string[]{ "BubbleScoreTotal"}, _neededValue = new float[]{100}, _compareValue = new float[1], _priorityForFirstValue=false , _opValue = new int[]{2}};
		_achievements [3] = new AchievementClass{ _name = "Enter the euphoria",_gpid = "YOUR_ACHIEVEMENT_ID_03",_desc="Get your first cloudphase", _score = 10,  _compareValueName = new string[]{ "CollectiveScore"}, _neededValue = new float[]{2500}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2} };
		_achievements [4] = new AchievementClass{ _name = "Say hello to my little planet", _gpid = "YOUR_ACHIEVEMENT_ID_04",_desc="Meet the alien planet the first time",  _score = 10, _compareValueName = new string[]{ "PlanetPhaseAmount"}, _neededValue = new float[]{1}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [5] = new AchievementClass{ _name = "Imma firin mah lazeh", _gpid = "YOUR_ACHIEVEMENT_ID_05",_desc="Unlock berserker for the first time",  _score = 10, _compareValueName = new string[]{ "BerserkAmountInRun"}, _neededValue = new float[]{1}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [6] = new AchievementClass{ _name = "Welcome to the space", _gpid = "YOUR_ACHIEVEMENT_ID_06",_desc="Get 20 000 score on Mushrooms Everywhere",  _score = 25, _compareValueName = new string[]{ "EasyScore"}, _neededValue = new float[]{20000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [7] = new AchievementClass{ _name = "Medium rare", _gpid = "YOUR_ACHIEVEMENT_ID_07",_desc="Get 20 000 score on Feeling Confident",  _score = 25, _compareValueName = new string[]{ "MediumScore"}, _neededValue = new float[]{20000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [8] = new AchievementClass{ _name = "What is best in life", _gpid = "YOUR_ACHIEVEMENT_ID_08",_desc="Get 20 000 score on I like it rough",  _score = 25, _compareValueName = new string[]{ "HardScore"}, _neededValue = new float[]{20000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [9] = new AchievementClass{ _name = "Alienator", _gpid = "YOUR_ACHIEVEMENT_ID_09",_desc="Kill 1000 Enemies",  _score = 25, _compareValueName = new string[]{ "EnemiesKilledTotal"}, _neededValue = new float[]{1000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [10] = new AchievementClass{ _name = "Is this the real life? Or is this just fantasy?",  _gpid = "YOUR_ACHIEVEMENT_ID_10",_desc="Collect 1000 mushrooms", _score = 25, _compareValueName = new string[]{ "MushroomTotalAmount"}, _neededValue = new float[]{1000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [11] = new AchievementClass{ _name = "I should have gas problems?", _gpid = "YOUR_ACHIEVEMENT_ID_11",_desc="Collect 100 000 bubbles",  _score = 50, _compareValueName = new string[]{ "BubbleScoreTotal"}, _neededValue = new float[]{100000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [12] = new AchievementClass{ _name = "Hakkaa päälle!", _gpid = "YOUR_ACHIEVEMENT_ID_12",_desc="Kill 10 000 enemies",  _score = 50, _compareValueName = new string[]{ "EnemiesKilledTotal"}, _neededValue = new float[]{10000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [13] = new AchievementClass{ _name = "Dancing with mushrooms", _gpid = "YOUR_ACHIEVEMENT_ID_13",_desc="Collect 10 000 mushrooms",  _score = 50, _compareValueName = new string[]{ "MushroomTotalAmount"}, _neededValue = new float[]{10000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [14] = new AchievementClass{ _name = "Bubble OD", _gpid = "YOUR_ACHIEVEMENT_ID_14",_desc="Collect 100 000 bubbles",  _score = 50, _compareValueName = new string[]{ "BubbleScoreTotal"}, _neededValue = new float[]{100000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [15] = new AchievementClass{ _name = "We are history", _gpid = "YOUR_ACHIEVEMENT_ID_15",_desc="Get 100 000 score on I like it rough",  _score = 50, _compareValueName = new string[]{ "HardScore"}, _neededValue = new float[]{100000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [16] = new AchievementClass{ _name = "All quiet in western front", _gpid = "YOUR_ACHIEVEMENT_ID_16",_desc="Survive 3 planet phases",  _score = 100, _compareValueName = new string[]{ "PlanetPhaseAmount"}, _neededValue = new float[]{3}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};
		_achievements [17] = new AchievementClass{ _name = "Valhalla Down", _gpid = "YOUR_ACHIEVEMENT_ID_17",_desc="Get 20 000 score on Total Annihilation",  _score = 50, _compareValueName = new string[]{ "VikingScore"}, _neededValue = new float[]{20000}, _compareValue = new float[1], _priorityForFirstValue=false, _opValue = new int[]{2}};


		// Seeds _compareValue from the current stats. _iterationInt is still 0 here, so every
		// condition gets a value.
		UpdateCompareValues ();
	}


}
/// <summary>
/// One achievement: display and platform fields plus parallel condition arrays, where index j pairs
/// a stat name, a threshold, the last value read and an op code.
/// </summary>
public class AchievementClass {
	public string _name;
	public string _desc;
	public string _gpid;
	public int _score;
	/// <summary>
	/// Set to 1 once every condition is met and 0 while locked. Saved as an integer.
	/// </summary>
	public int _unlockValue;
	/// <summary>
	/// When true, the manager tests only condition 0 and ignores _unlockValue. Meeting any
	/// condition clears this flag.
	/// </summary>
	public bool _priorityForFirstValue;
	public float [] _neededValue;
	public float [] _compareValue;
	public string[] _compareValueName;

	/// <summary>
	/// Count of conditions met so far. The entry unlocks when this reaches _compareValue.Length.
	/// </summary>
	public int _activatedProperties;
	/// <summary>
	/// Number of conditions already met, which sit below this index. Pending conditions start here.
	/// </summary>
	public int _iterationInt;
	/// <summary>
	/// Comparison code per condition: 0 means equal, 1 at most, 2 at least. Both sides are
	/// truncated to int before comparing.
	/// </summary>
	public int[] _opValue;


}
