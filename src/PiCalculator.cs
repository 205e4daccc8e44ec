using System.Collections;
using UnityEngine;

public class PiCalculator : MonoBehaviour {

	//Increase this for more precise results (don't increase too much unless you're patient)
	public float numVal;

	public double result;
	
	public double showResult;


	public void OnGUI () {

		//Call the main function
		if (GUI.Button (new Rect (10, 50, 200, 20), "Start!")) {
		//A press while it still counts starts it again
		this.StopAllCoroutines();
		this.StartCoroutine(FindPi());
		}
		
		//Show the result on screen
		GUI.Label (new Rect (10, 100, 200, 200), "Result: " + showResult);
	}


	//This is the actual algorithm that calculates PI
	public IEnumerator FindPi() {
	
	//Reset the result variable
	result = 0.0f;
	
	double divide = 1;
	
	for(int i = 0; i < numVal; i++){
	//Alternate between "plus" and "minus" as we go
	if(i % 2 == 0)
	result += 1 / divide;
	else
	result -= 1 / divide;
	
	//for every multiple of 1,000,000 we stop for one frame
	if(i % 1000000 == 0){
	//We multiply by 4 to find pi
	showResult = result * 4;
	yield return null;
	}
	
	divide += 2;
	}
	
	//And then we multiply by four to find PI
	result = result * 4;
	showResult = result;
	}
}
