using UnityEngine;

/// <summary>
/// Enemy tank: moves by moveType about where it was spawned, turns to face the player and fires a rocket at
/// it every 3 seconds while the round is played. Being hit is rocketScript's work.
/// </summary>
public class enemytank : MonoBehaviour {
    // 1 side to side along x, 2 back and forth along z, 3 round a small circle, 4 towards the player; any
    // other value holds still.
    public int moveType;
    public Rigidbody rocket;
    private GameObject player;
    private Vector3 startPos;
    private Vector3 toPlayer;
    private Vector3 fromStart;
    private float moveTime;
    private float angle;
    private int rocketSpeed = 10;
    private float fireDelay = 3.0f;
    private float nextShotTime;
    private Rigidbody rocketClone;

	void Start () {
        player = GameObject.Find("player tank");
        startPos = transform.position;
        // The first shot comes a full delay after the tank appears.
        nextShotTime = Time.time + fireDelay;
    }

    void FixedUpdate(){
        if (setupscene.gameState != 1) return;
        moveTime += Time.deltaTime;
        // About 1 unit a second and up to 2 units from the spawn point.
        switch (moveType)
        {
            case 1:
                {
                    transform.position = startPos + new Vector3(2 * Mathf.Sin(moveTime / 2), 0, 0);
                    break;
                }
            case 2:
                {
                    transform.position = startPos + new Vector3(0, 0, 2 * Mathf.Sin(moveTime / 2));
                    break;
                }
            case 3:
                {
                    // Half a unit round the spawn point, so a rocket aimed at that point still hits.
                    transform.position = startPos + new Vector3(Mathf.Sin(moveTime * 2), 0, Mathf.Cos(moveTime * 2)) * 0.5f;
                    break;
                }
        }
        // Faces the player the way playercontroller steers.
        toPlayer = player.transform.position - transform.position;
        angle = Mathf.Atan2(toPlayer.x, toPlayer.z) * 180 / Mathf.PI;
        transform.rotation = Quaternion.Euler(270, 270, angle);
        // Heads for the player until 3 units away from it, and no further than 2 from the spawn point.
        if (moveType == 4 && Mathf.Sqrt(toPlayer.x * toPlayer.x + toPlayer.z * toPlayer.z) > 3)
        {
            fromStart = transform.position + transform.right * Time.deltaTime - startPos;
            if (Mathf.Sqrt(fromStart.x * fromStart.x + fromStart.z * fromStart.z) <= 2) transform.position = startPos + fromStart;
        }
        if (Time.time >= nextShotTime) fire();
    }

    void fire(){
        // From just outside its own collider, at the height of the player's firePos.
        rocketClone = Instantiate(rocket, transform.position + transform.right * 1.3f + new Vector3(0, 0.3f, 0), transform.rotation);
        rocketClone.velocity = transform.right * rocketSpeed;
        nextShotTime = Time.time + fireDelay;
    }
}
