/*
 * Takes over from the player: copies the player body's sprite colour onto this object, then
 * destroys the player, and reports a mass fixed at 20.
 */
using UnityEngine;


public class FinalScorePlayerBehavior : MonoBehaviour {

	private float mass;
	public ColorOption colorOpt;
	Vector3 target;

	// Use this for initialization
	void Start () {
		mass = 20;
		// At mass 20, dividing then multiplying by 20 leaves the scale as it was.
		gameObject.transform.localScale = (gameObject.transform.localScale / 20) * mass;
		GetComponent<SpriteRenderer>().color = PlayerCharacter.instance.BodyComponent.GetComponent<SpriteRenderer> ().color;
		Destroy (PlayerCharacter.instance.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public float getMass() {
		return mass;
	}
}
