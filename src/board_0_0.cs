/*
 * Makes a clickable board tile that sends its grid coordinates to GameManager.onMouseClick. Helper
 * methods swap a named object's sprite to the human or zombie texture from Resources. Others show
 * a named object for a given number of seconds and then hide it again.
 */
using UnityEngine;
using System.Collections;
public class board_0_0 : MonoBehaviour {

	public int pointX;		//x坐标
	public int pointY;		//y坐标
	
	// Use this for initialization
	void Start () {
		
	}
	
	//human
	void changeImageToHuman(string targetName) {
		
		GameObject target = GameObject.Find (targetName);
		SpriteRenderer SR = target.GetComponent<SpriteRenderer> ();
		SR.sprite = Resources.Load<Sprite> ("Texture/hvz-human");
		
	}
	//zombie
	void changeImageToZombie(string targetName) {
		
		GameObject target = GameObject.Find (targetName);
		SpriteRenderer SR = target.GetComponent<SpriteRenderer> ();
		SR.sprite = Resources.Load<Sprite> ("Texture/hvz-zombie");
		
	}
	

	
	void OnMouseDown ()
	{
		//hit the board
		Debug.Log ("onMouseDown");
		
		// pointX and pointY are never assigned in this class, so each tile must be given its own
		// values from outside.
		Singleton<GameManager>.Instance.onMouseClick (pointX, pointY);
		
	}

	
	IEnumerator showEffectA(string targetName,float est) {
		
		GameObject effectA = GameObject.Find (targetName);
		effectA.SetActive (true);
		
		yield return new WaitForSeconds (est);
		
		effectA.SetActive (false);
		
	}
	
	IEnumerator showEffect(string targetName,float est) {
		GameObject effect = GameObject.Find (targetName);
		effect.SetActive (true);
		
		yield return new WaitForSeconds (est);
		
		effect.SetActive (false);
		
	}

}
