/*
 * Rocket that removes itself after 3 seconds or on its first trigger contact, passing over
 * "rocket"-tagged objects. A target is destroyed by any rocket, an enemy only by a player rocket,
 * which adds score and sets gameState 2 when no tanks remain to kill. Other rockets hitting the
 * player tank add damage; anything else just explodes it.
 */
using UnityEngine;

public class rocketScript : MonoBehaviour {
    public GameObject explosion;

    void Start () {
        Destroy(gameObject, 3);
	}
    void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "rocket")  return;

        if (other.gameObject.tag == "target")
        {
            Destroy(other.gameObject);
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);
            Destroy(gameObject);
            return;
        }

        if (gameObject.tag == "myRocket" && other.gameObject.tag == "enemy")
        {
            Destroy(other.gameObject);
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);
            Destroy(gameObject);
            setupscene.tanksToKill--;
            setupscene.score += 100;
            setupscene.scoreText.text = "Score " + setupscene.score;
            if (setupscene.tanksToKill == 0 && setupscene.gameState == 1) setupscene.gameState = 2;
            return;
        }

        // An enemy rocket adds 0.5 damage at once plus 0.1 drained over ten physics steps.
        if (other.gameObject.name == "player tank" && gameObject.tag != "myRocket")
        {
            playercontroller.damage += 0.5f;
            playercontroller.addDamage += 0.1f;
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);
            Destroy(gameObject);
            return;
        }
            // Any other contact, such as scenery or a player rocket meeting the player, explodes
            // the rocket with no further effect.
            Destroy(gameObject);
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);
        }

}
