/*
 * Checks the shared achievement table every frame and unlocks entries whose conditions are all
 * met. Start loads saved progress into the table that AllAchievements built in Awake. Each Update
 * first refreshes the stat values. It then runs each pending condition through a comparison helper
 * chosen by its op code. Finally it marks complete entries unlocked and reports them to Google
 * Play Games when the player is signed in. All three helpers share one bookkeeping step that moves
 * a met condition to the front of the pending range.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
public class NewAchievementManager : MonoBehaviour {

	/// <summary>
	/// Needs AllAchievements.Instance to exist with its array already filled. Unity runs Awake on
	/// scene objects before any Start, which gives this order.
	/// </summary>
	void Start(){
		AllAchievements.Instance.LoadAchievementStatuses ();
	}
		
	void Awake () {

	}
	void Update () {

		// Values are refreshed before comparing so each condition is judged on this frame's stats.
		AllAchievements.Instance.UpdateCompareValues ();
	
		for (int i = 0; i < AllAchievements.Instance._achievements.Length; i++) {
			// Priority mode tests condition 0 alone and does not look at _unlockValue.
			if (AllAchievements.Instance._achievements [i]._priorityForFirstValue) {
				
				
				
				// An op code outside 0 to 2 matches no case, so that condition is never counted as
				// met.
				switch (AllAchievements.Instance._achievements [i]._opValue [0]) {
				case 0:
					Equals (i,0);
					break;
				case 1:
					LesserThan (i,0);
					break;
				case 2:
					GreaterThan (i,0);
					break;
				}
				
			} else if(AllAchievements.Instance._achievements[i]._unlockValue == 0) {
				// Starts at _iterationInt so conditions already met are not counted again.
				for (int j = AllAchievements.Instance._achievements[i]._iterationInt; j < AllAchievements.Instance._achievements[i]._neededValue.Length; j++) {
					switch (AllAchievements.Instance._achievements [i]._opValue [j]) {
					case 0:
						Equals (i,j);
						break;
					case 1:
						LesserThan (i,j);
						break;
					case 2:
						GreaterThan (i,j);
						break;
					}
					
				}
			}
			// Example for entry 0: with 12 kills, 12 >= 10 passes and _activatedProperties becomes
			// 1. That equals the array length of 1, so _unlockValue is set to 1.
			if (AllAchievements.Instance._achievements[i]._activatedProperties >= AllAchievements.Instance._achievements[i]._compareValue.Length) {
				AllAchievements.Instance._achievements [i]._unlockValue = 1;
				// The unlock is recorded locally either way. Reporting happens only while the
				// player is authenticated.
				if(PlayGamesPlatform.Instance.IsAuthenticated()) {
					PassAchInfoToGP(AllAchievements.Instance._achievements[i]._gpid);
		
				}

			}
		}

	}

	/// <summary>
	/// "Greater" here means at least, with both sides truncated to int first. For example, 9.9
	/// against 10 compares 9 &gt;= 10 and fails.
	/// </summary>
	void GreaterThan(int i, int j){
		if ((int)(AllAchievements.Instance._achievements [i]._compareValue [j]) >= (int)(AllAchievements.Instance._achievements [i]._neededValue [j])) {

			// Swaps the met condition with the one at _iterationInt in the value, threshold and
			// op-code arrays, keeping met conditions packed below that index. When j equals
			// _iterationInt, the swaps change nothing.
			AllAchievements.Instance._achievements [i]._activatedProperties++;
			float temp = AllAchievements.Instance._achievements [i]._compareValue [j];
			AllAchievements.Instance._achievements [i]._compareValue [j] = AllAchievements.Instance._achievements [i]._compareValue [AllAchievements.Instance._achievements [i]._iterationInt];
			AllAchievements.Instance._achievements [i]._compareValue[AllAchievements.Instance._achievements [i]._iterationInt] = temp;
			temp =  AllAchievements.Instance._achievements [i]._neededValue[j];
			AllAchievements.Instance._achievements [i]._neededValue [j] = AllAchievements.Instance._achievements [i]._neededValue [AllAchievements.Instance._achievements [i]._iterationInt];
			AllAchievements.Instance._achievements [i]._neededValue[AllAchievements.Instance._achievements [i]._iterationInt] = temp;
			int temp2 = AllAchievements.Instance._achievements [i]._opValue [j];
			AllAchievements.Instance._achievements [i]._opValue [j] = AllAchievements.Instance._achievements [i]._opValue [AllAchievements.Instance._achievements [i]._iterationInt];
			AllAchievements.Instance._achievements [i]._opValue[AllAchievements.Instance._achievements [i]._iterationInt] = temp2;
			// Clearing priority sends the entry to the normal pending loop on later frames.
			AllAchievements.Instance._achievements [i]._priorityForFirstValue = false;
						AllAchievements.Instance._achievements [i]._iterationInt++;
			
		}
	}
	/// <summary>
	/// Same bookkeeping as GreaterThan. The test is at most the threshold, after truncating both
	/// sides to int.
	/// </summary>
	void LesserThan(int i, int j){
		if ((int)(AllAchievements.Instance._achievements [i]._compareValue [j]) <= (int)(AllAchievements.Instance._achievements [i]._neededValue [j])) {
			AllAchievements.Instance._achievements [i]._activatedProperties++;
			float temp = AllAchievements.Instance._achievements [i]._compareValue [j];
			AllAchievements.Instance._achievements [i]._compareValue [j] = AllAchievements.Instance._achievements [i]._compareValue [AllAchievements.Instance._achievements [i]._iterationInt];
			AllAchievements.Instance._achievements [i]._compareValue[AllAchievements.Instance._achievements [i]._iterationInt] = temp;
			temp =  AllAchievements.Instance._achievements [i]._neededValue[j];
			AllAchievements.Instance._achievements [i]._neededValue [j] = AllAchievements.Instance._achievements [i]._neededValue [AllAchievements.Instance._achievements [i]._iterationInt];
			AllAchievements.Instance._achievements [i]._neededValue[AllAchievements.Instance._achievements [i]._iterationInt] = temp;
			int temp2 = AllAchievements.Instance._achievements [i]._opValue [j];
			AllAchievements.Instance._achievements [i]._opValue [j] = AllAchievements.Instance._achievements [i]._opValue [AllAchievements.Instance._achievements [i]._iterationInt];
			AllAchievements.Instance._achievements [i]._opValue[AllAchievements.Instance._achievements [i]._iterationInt] = temp2;
			AllAchievements.Instance._achievements [i]._priorityForFirstValue = false;
			AllAchievements.Instance._achievements [i]._iterationInt++;
			
		}
		}
	/// <summary>
	/// Same bookkeeping as GreaterThan. The test is exact equality after int truncation, so 10.7
	/// matches a threshold of 10.
	/// </summary>
	void Equals(int i, int j){
		if ((int)(AllAchievements.Instance._achievements [i]._compareValue [j]) == (int)(AllAchievements.Instance._achievements [i]._neededValue [j])) {
			AllAchievements.Instance._achievements [i]._activatedProperties++;
			float temp = AllAchievements.Instance._achievements [i]._compareValue [j];
			AllAchievements.Instance._achievements [i]._compareValue [j] = AllAchievements.Instance._achievements [i]._compareValue [AllAchievements.Instance._achievements [i]._iterationInt];
			AllAchievements.Instance._achievements [i]._compareValue[AllAchievements.Instance._achievements [i]._iterationInt] = temp;
			temp =  AllAchievements.Instance._achievements [i]._neededValue[j];
			AllAchievements.Instance._achievements [i]._neededValue [j] = AllAchievements.Instance._achievements [i]._neededValue [AllAchievements.Instance._achievements [i]._iterationInt];
			AllAchievements.Instance._achievements [i]._neededValue[AllAchievements.Instance._achievements [i]._iterationInt] = temp;
			int temp2 = AllAchievements.Instance._achievements [i]._opValue [j];
			AllAchievements.Instance._achievements [i]._opValue [j] = AllAchievements.Instance._achievements [i]._opValue [AllAchievements.Instance._achievements [i]._iterationInt];
			AllAchievements.Instance._achievements [i]._opValue[AllAchievements.Instance._achievements [i]._iterationInt] = temp2;
			AllAchievements.Instance._achievements [i]._priorityForFirstValue = false;
			AllAchievements.Instance._achievements [i]._iterationInt++;
		}
	}
	/// <summary>
	/// Reports full completion through Unity's Social API. The result callback is empty, so a
	/// failed report is not handled here.
	/// </summary>
	void PassAchInfoToGP(string _id){
		Social.ReportProgress(_id, 100.0f, (bool success) => {
		});
	}
}
