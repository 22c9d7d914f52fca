using UnityEngine;

public class ShareHighscore : MonoBehaviour {

	public void shareScore(){
		string message = " Goals in #TinyStriker!!! - Beat that! https://goo.gl/sEQofk #Soccer #Football #Game";
		string text = "I scored " + PersistedData.GetData ("CurrentScore") + message;
		NativeShare share = new NativeShare ();
		share.ShareScreenshotWithText (text);

		//Add a point to the achievement
		GameCenterManager.updateAchievement("Bragging Rights",100);
	}

	public void RateGame(){
		//Add a point to the achievement
		GameCenterManager.updateAchievement("Thank You!",100);
	}
}
