/*
 * Pages through HelpPictures with Next and Back, wrapping around at both ends, and keeps only the
 * current picture active.
 */
using UnityEngine;

public class MMHelp : MonoBehaviour {

public GameObject[] HelpPictures;
private int Num;

public void Next(){
Num++;
if(Num > HelpPictures.Length-1){Num = 0;}
Show(Num);
}

public void Back(){
Num--;
if(Num < 0){Num = HelpPictures.Length-1;}
Show(Num);
}

public void Show(int N){
 for(int i = 0 ; i < HelpPictures.Length ; i++){
 
 HelpPictures[i].SetActive(false);
 
 }
 HelpPictures[N].SetActive(true);
}
}
