using System.Collections;
using UnityEngine;

/// <summary>
/// The lane's hub: readies the ball and the pins for a throw and opens the results when the throw
/// ends.
/// </summary>
public class playgroundManager : MonoBehaviour {

	public GameObject myBall;
	public GameObject[] myPins;
	public GameObject myResultScreen;

	void initGame(){
		publicVars.newGame();
		myBall.SendMessage("initMe",SendMessageOptions.DontRequireReceiver);
		foreach(GameObject pin in myPins){
			pin.SendMessage("setBall",myBall,SendMessageOptions.DontRequireReceiver);
			// Each pin is a monster; an owned one earns double.
			pin.SendMessage("initMe",Random.Range(0,100),SendMessageOptions.DontRequireReceiver);
		}
	}

	// The caller has already set publicVars.round. The reset waits a frame, so the pause lets go of
	// the bodies first and no saved speed reaches a reset pin.
	IEnumerator startGame(int round){
		yield return null;
		SendMessage("eraseVelocities",SendMessageOptions.DontRequireReceiver);
		initGame();
	}

	void endGame(string reason){
		publicVars.endGame();
		myResultScreen.SetActive(true);
		myResultScreen.SendMessage("activateMe","win",SendMessageOptions.DontRequireReceiver);
	}
}
