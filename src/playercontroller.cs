/*
 * Drives the player tank and its on-screen health bar. Start sizes the bar, caches the joystick's
 * rest position and shows or hides the touch controls by settings.controls. FixedUpdate drains
 * pending damage into damage, reads keyboard, tilt or joystick input, then turns and pushes the
 * rigidbody. Update catches fire presses for fire, which spawns rockets on a cooldown. The static
 * damage and addDamage fields are also raised by rocketScript when an enemy rocket hits.
 */
using UnityEngine;

public class playercontroller : MonoBehaviour {
    public GameObject firePos;
    private int rocketSpeed = 10;
    private  Vector3 rot;
    private int moveSpeed = 20;
    private int turnSpeed = 200;
    /// <summary>
    /// Fraction of the health bar filled, from 0 to 1; reaching 1 in FixedUpdate destroys the tank.
    /// </summary>
    public static float damage = 0;
    /// <summary>
    /// Pending damage that FixedUpdate moves into damage at 0.01 per physics step.
    /// </summary>
    public static float addDamage;
    private Quaternion targetRotation;
    public GUITexture fireButton;
    public  GUITexture joyInner;
    public  GUITexture joyOuter;
    private Vector3 joy;
    private float innerAdjX;
    private float innerAdjY;
    private float iX;
    private float iY;
    private float angle = 2.0f;
    private float x;
    private float y;
    private float joyX;
    private float joyY;
    private float forwards;
    private float turn;
    public Texture2D emptyTex;
    public Texture2D fullTex;
    private Vector2 pos = new Vector2(0, 0);
    private Vector2 size = new Vector2(0, 0);
    private Rigidbody rocketClone;
    private float nextShotTime;
    private float fireDelay = 0.4f;
    private int moveIndex = -1;
    public Rigidbody rocket;
    public GameObject firelight;
    public GameObject explosion;

	
	void Start () {
		print("player contorller");
        damage = 0;
        // The bar is a sixth of the screen wide and a quarter as tall, centred horizontally at 90%
        // of the screen height.
        size.x = Screen.width / 6;
        size.y = size.x / 4;
        pos.x = (Screen.width - size.x)/2;
        pos.y = Screen.height * 0.9f;
        GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 0, 0);
        moveSpeed = 20;
        turnSpeed = 200;
        joy = joyInner.transform.position;
        joyX = joyInner.transform.position.x;
        joyY = joyInner.transform.position.y;
        // Controls 1 hides only the joystick and keeps the fire button; 2 hides the fire button as
        // well.
        switch (settings.controls)
        {
            case 1:
                {
                    joyInner.GetComponent<GUITexture>().enabled = false;
                    joyOuter.GetComponent<GUITexture>().enabled = false;
                    break;
                }
            case 0:
                {
                    joyInner.GetComponent<GUITexture>().enabled = true;
                    joyOuter.GetComponent<GUITexture>().enabled = true;
                    fireButton.GetComponent<GUITexture>().enabled = true;
                    break;
                }
            case 2:
                {
                    fireButton.GetComponent<GUITexture>().enabled=false;
                    joyInner.GetComponent<GUITexture>().enabled = false;
                    joyOuter.GetComponent<GUITexture>().enabled = false;
                    break;
                }
        }
    }

    void OnGUI(){
        GUI.BeginGroup(new Rect(pos.x,pos.y,size.x,size.y));
        GUI.DrawTexture(new Rect(0,0,size.x,size.y),emptyTex);
        // Clipping the full texture to damage times the width fills that share of the bar, e.g.
        // damage 0.25 shows fullTex over the left quarter.
        GUI.BeginGroup(new Rect(0,0,size.x * damage,size.y));
        GUI.DrawTexture(new Rect(0,0,size.x,size.y),fullTex);
        GUI.EndGroup();
        GUI.EndGroup();
    }

    void FixedUpdate(){
        if(addDamage>0)
        {
            damage += 0.01f;
            addDamage -= 0.01f;
            // This check runs only while addDamage is positive, and clearing it stops further
            // damage after the tank blows up.
            if(damage>=1)
            {
                addDamage = 0;
                setupscene.gameState = 3;
                GetComponent<Renderer>().enabled = false;
                GetComponent<Collider>().enabled = false;
                Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);
            }
        }
        forwards = 0;

        switch (settings.platformVersion)
        {
            case 2:
                {
                    forwards = Input.GetAxis("Vertical");
                    turn = Input.GetAxis("Horizontal");
                    break;
                }
            default:
                {
                    switch (settings.controls)
                    {
                        case 1:
                            {
                                iX = Input.acceleration.x;
                                iY = Input.acceleration.y + 0.5f;
                                // Y is offset by 0.5 so a device held at a tilt reads as centred;
                                // inside the 0.1 dead zone the last angle is kept, e.g. x 0.3 and
                                // y -0.2 give iY 0.3 and angle 45.
                                if (Mathf.Abs(iX) > 0.1 || ((Mathf.Abs(iY)) > 0.1f)) angle = Mathf.Atan2(iX, iY) * 180 / Mathf.PI;
                                targetRotation = Quaternion.Euler(270, 270, angle);
                                transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, Time.deltaTime * turnSpeed);
                                // The larger tilt times 5 often exceeds the 0.8 clamp below, e.g.
                                // 0.3 gives 1.5.
                                forwards = Mathf.Max(Mathf.Abs(Input.acceleration.x), Mathf.Abs(Input.acceleration.y + 0.5f)) * 5;
                                break;
                            }
                    }
                    moveIndex = -1;
                    foreach (Touch touch in Input.touches)
                    {
                        if (joyOuter.HitTest(touch.position) && touch.phase != TouchPhase.Ended)
                        {

                            // Touch offset from the outer ring's centre, scaled so the ring's edge
                            // is 1 on each axis.
                            innerAdjX = (touch.position.x - joyOuter.GetScreenRect().center.x) / (joyOuter.GetScreenRect().width / 2);
                            innerAdjY = (touch.position.y - joyOuter.GetScreenRect().center.y) / (joyOuter.GetScreenRect().height / 2);

                            // The knob moves a tenth of that offset in viewport units, which
                            // GUITexture positions use.
                            joyInner.transform.position = joy + new Vector3(innerAdjX / 10, innerAdjY / 10, 0);
                            moveIndex = touch.fingerId;
                            x = (touch.position.x) / Screen.width;
                            y = (touch.position.y) / Screen.height;

                            // Atan2 of the x offset over the y offset measures the heading from
                            // screen up, so a touch straight right of the stick gives 90 degrees.
                            angle = Mathf.Atan2(x - joyX, y - joyY) * 180 / Mathf.PI;
                            forwards = Mathf.Sqrt(Mathf.Pow(x - joyX, 2) + Mathf.Pow(y - joyY, 2));
                            // A touch 0.05 of the screen from the stick centre gives 1.0, clamped
                            // to 0.8 below.
                            forwards = forwards * 20;
                            transform.rotation = Quaternion.Euler(270, 270, angle);
                        }

                    }
                    // With no finger on the stick, the knob snaps back to rest.
                    if (moveIndex == -1) joyInner.transform.position = joy;

                    break;
                }
        }
        
        // Turn is set only by the keyboard branch and otherwise keeps its last value.
        rot = new Vector3(0, 0, turn);
        transform.Rotate(rot * Time.deltaTime * turnSpeed);
        if (forwards > 0.8f) forwards = 0.8f;
        if (forwards < -0.8f) forwards = -0.8f;
        // After the clamp, the force along the tank's right axis is at most 0.8 times moveSpeed,
        // 16 at the default speed.
        GetComponent<Rigidbody>().AddForce(transform.right * forwards * moveSpeed);
        // Below y -2 during play, 1.1 is queued on each step, so the tank keeps taking damage
        // until it dies.
        if (transform.position.y < -2 && setupscene.gameState==1) addDamage += 1.1f;
    }

    // A key press or a tap lasts one frame, and a frame may run no FixedUpdate, so they are read here.
    void Update(){
        if (settings.platformVersion == 2)
        {
            if (Input.GetKeyDown("space"))  fire();
        }
        else
            foreach (Touch touch in Input.touches)
                if (fireButton.HitTest(touch.position) && touch.phase == TouchPhase.Began)
                    fire();
    }

    void fire(){
        if (Time.timeScale == 0) setupscene.exitButton.enabled = false;
        // Shots need gameState 1 and are spaced by fireDelay, 0.4 seconds.
        if (Time.time < nextShotTime || setupscene.gameState != 1)
            return;
        rocketClone = Instantiate(rocket, firePos.transform.position, transform.rotation);
        rocketClone.velocity = transform.right * rocketSpeed;
        // The myRocket tag lets rocketScript tell player rockets from enemy ones.
        rocketClone.tag = "myRocket";
        Instantiate(firelight, firePos.transform.position, transform.rotation);
        nextShotTime = Time.time + fireDelay;
    }
}
