/*
 * Totals medal stars over all regular levels and counts survival medals per tier, then writes each
 * total into its TextMesh once at start.
 */
using UnityEngine;

public class State : MonoBehaviour {

public TextMesh Stars;
public TextMesh Boronz;
public TextMesh Silver;
public TextMesh Gold;
public TextMesh Platin;

public GameDataManager GameDataManagerComponent;
private int StarsNumber;
private int BoronzNumber;
private int SilverNumber;
private int GoldNumber;
private int PlatinNumber;

void Start(){
GameDataManagerComponent = GameObject.Find ("Startup").GetComponent("GameDataManager") as GameDataManager;

for(int i = 0 ; i < GameDataManagerComponent.LevelCount ; i++){

StarsNumber += GameDataManagerComponent.getLevelMedalStar(i);

}


for(int q = 0 ; q < GameDataManagerComponent.LevelCountSurvival ; q++){

int medalStars = GameDataManagerComponent.getLevelMedalStar(q,GameDataManager.gpmSurvival);

// Each threshold a level passes adds one to that tier, so a survival level with 3 medal stars
// counts once each for bronze, silver and gold.
if(medalStars > 0){
BoronzNumber++;
}
if(medalStars > 1){
SilverNumber++;
}
if(medalStars > 2){
GoldNumber++;
}
if(medalStars > 3){
GoldNumber++;
}
if(medalStars > 4){
GoldNumber++;
}
if(medalStars > 5){
PlatinNumber++;
}



}

// These texts are set only here and are not refreshed after Start.
Stars.text = StarsNumber.ToString();
Boronz.text = BoronzNumber.ToString();
Silver.text = SilverNumber.ToString();
Gold.text = GoldNumber.ToString();
Platin.text = PlatinNumber.ToString();
}
}
