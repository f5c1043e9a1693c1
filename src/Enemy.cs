/*
 * Drives one enemy. Each frame it turns its sight line toward the object named "player", runs the
 * attack chosen by attack_kind, then picks a direction from move_pattern. Each physics step
 * applies that direction and any pending jump, with move_flag and jump_flag carrying the choice
 * across. The active attack routine alone uses timer. A Player-tagged trigger ends the player's
 * run through its gameoverFlag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {
	
	/// <summary>
	/// Direction for Move: -1 left, 0 stand still, +1 right; pattern 3 never writes it, so it keeps
	/// its inspector value.
	/// </summary>
	public int move_flag;
	public bool jump_flag;
	public int move_pattern;
	public int attack_pattern;
    public float attack_wait;
    public GameObject attackRollerPrefab;
    public GameObject attackChargerPrefab;
    public GameObject attackShooterPrefab;
    public GameObject deathEfPrefab;
    public GameObject bulletLine;
    public GameObject gage;
    public Vector3 first_gage;

	/// <summary>
	/// Seconds since start, never reset; patterns 2 and 3 read only its whole-second part.
	/// </summary>
	private float moveTimer;
	private bool jump;
	private int dirrection = 1;
    private float force = 5;
    public bool attack;
    public int attack_kind;
    private float timer;
    private bool wait;

    void Start()
    {
        // Records the gauge's full scale before charger_attack starts rescaling it.
        first_gage = gage.transform.localScale;
        // Swings the sight line half a turn about the enemy so it starts on the opposite side.
        bulletLine.transform.RotateAround(transform.position, transform.forward, 180f);
        Debug.Log(attack_kind);
        // The sight line is drawn only for the charger kind, but it still steers and aims the
        // other kinds while hidden.
        if (attack_kind == 1)
        {
            Debug.Log("aaaaaaaaaa");
            bulletLine.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            bulletLine.GetComponent<SpriteRenderer>().enabled = false;
        }
        Debug.Log(bulletLine.GetComponent<SpriteRenderer>().enabled);
    }

    // Update is called once per frame
    void Update()
    {
        // Attack runs before movement, so roller_attack offsets the roller by the previous frame's
        // move_flag.
        attack_matome();
        move_enemy();
    }

    void FixedUpdate()
    {
        Move();
        Jump();
    }

    void move_enemy()
    { 
        moveTimer += Time.deltaTime;

        switch (move_pattern)
        {
           case 0:
                move_flag = 0;
                break;
           case 1:
                move_flag = -1;
                break;
           case 2:
                // Alternates each second: timer 0.0–0.99 gives left, 1.0–1.99 right, 2.0 left
                // again.
                if ((int)moveTimer % 2 == 0)
                {
                    move_flag = -1;
                }
                else
                {
                    move_flag = +1;
                }
                break;
           case 3:
                // Requests a jump during every third whole second (0–1 s, 3–4 s, ...); the request
                // stays set while airborne and fires after landing.
                if ((int)moveTimer % 3 == 0)
                {
                    jump_flag = true;
                }
                break;
           case 4:
                move_flag = 0;
                Vector3 pos = this.transform.position;
                // Walks left once the enemy is less than 10 units right of the player, e.g. enemy
                // x=25, player x=18 gives 7; a negative difference also counts.
                if (pos.x - GameObject.Find("player").transform.position.x < 10.0f) {
                    move_flag = -1;
                }
                break;

       }
    }

    void Move()
    {
        Vector3 pos = this.transform.position;

        // Steps 0.1 units per physics step by setting the position directly, and faces the move
        // direction through a y rotation of 0 or 180 degrees.
        if (this.move_flag == 1)
        {
            this.transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0f, transform.eulerAngles.z);
            pos.x = pos.x + 0.1f;
        }
        if (this.move_flag == -1)
        {
            this.transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180f, transform.eulerAngles.z);
            pos.x = pos.x - 0.1f;
        }
        this.transform.position = pos;
    }

    void Jump()
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();

        // jump is cleared only by touching Floor, so at most one impulse is applied per landing.
        if (!jump && jump_flag)
        {
            jump = true;
            jump_flag = false;
            rb.AddForce(Vector2.up * force, ForceMode2D.Impulse);
        }
    }

    void roller_attack()
    {
        if (!attack)
        {
            attack = true;
            timer = 0f;
            Vector3 roll_dis = new Vector3(0.8f, 0f, 0f);
            // The spawn offset is 0.8 units times move_flag; with move_flag 0 the offset is zero,
            // so the next step puts the roller 0.8 to the left.
            GameObject attackChar = Instantiate(attackRollerPrefab, transform.position + roll_dis * move_flag, transform.rotation);
            if (move_flag == 0)
            {
                attackChar.transform.position -= roll_dis;
            }
            attackChar.tag = "Attack";
            Vector3 attack_scale = attackChar.transform.localScale;
            attack_scale.x = attack_scale.x * -1;
            attackChar.transform.localScale = attack_scale;
            attackChar.transform.SetParent(this.transform);
        }
        if (attack == true)
        {
            timer += Time.deltaTime;
            // Another roller spawns on the first frame after timer reaches attack_wait.
            if (timer >= attack_wait)
            {
                attack = false;
            }
        }
    }
    void charger_attack()
    {
        if (!wait)
        {
            if (timer <= 0.5f)
            {
                // Gauge width grows linearly with charge: timer 0.25 gives half of first_gage.x,
                // 0.5 gives full width.
                gage.transform.localScale = new Vector3((timer / 0.5f) * first_gage.x, first_gage.y, first_gage.z);
            }
            else
            {
                gage.transform.localScale = first_gage;
            }
            if (timer >= 0.5f)
            {
                // Fires from the sight line's position and rotation, then enters the wait phase
                // with timer reset to zero.
                GameObject attackChar = Instantiate(attackChargerPrefab, bulletLine.transform.position, bulletLine.transform.rotation);
                attackChar.tag = "Attack";
                attackChar.transform.SetParent(this.transform);
                timer = 0f;
                wait = true;
            }
         }
        else
         {
            // Wait phase: charging restarts from zero once timer reaches attack_wait.
            if (timer >= attack_wait)
            {
                timer = 0f;
                wait = false;
            }
        }

        // Advances after the checks, so a shot fires on the first frame that starts with timer at
        // 0.5 or more.
        timer += Time.deltaTime;

    }
    //弾シューター
    void shooter_attack()
    {
        if (!attack)
        {
            attack = true;
            timer = 0f;

            // Unlike the other attacks, this bullet is not parented to the enemy.
            GameObject attackChar = Instantiate(attackShooterPrefab, transform.position, bulletLine.transform.rotation);
            attackChar.tag = "Attack";

            // Unit direction from the enemy to the sight line; a line at offset (-1, 1) gives 135
            // degrees and an impulse of about (-7.07, 7.07).
            float rad = Mathf.Atan2(bulletLine.transform.position.y - transform.position.y, bulletLine.transform.position.x - transform.position.x);

            Vector2 velocity = new Vector2(Mathf.Cos(rad), Mathf.Sin(rad));
            attackChar.transform.GetComponent<Rigidbody2D>().AddForce(velocity * 10f, ForceMode2D.Impulse);
        }
        if (attack == true)
        {
            timer += Time.deltaTime;
            if (timer >= attack_wait)
            {
                attack = false;
            }
        }
    }

    void attack_matome()
    {
        GameObject player = GameObject.Find("player");
        Vector3 player_dis;
        Vector3 bullet_dis;
        player_dis = player.transform.position - transform.position;
        bullet_dis = bulletLine.transform.position - transform.position;
        // The sign of the 2D cross product of enemy-to-player and enemy-to-line shows which side
        // the line is on; e.g. (1,0) and (0,-1) give -1. With forward along +z, a positive angle
        // turns it counterclockwise, toward the player.
        if (player_dis.x * bullet_dis.y - player_dis.y * bullet_dis.x < 0)
        {
            bulletLine.transform.RotateAround(transform.position, transform.forward, 30f * Time.deltaTime);
        }
        else
        {
            bulletLine.transform.RotateAround(transform.position, transform.forward, -30f * Time.deltaTime);
        }
        // attack_kind values outside 0–2 leave the enemy aiming but never attacking.
        switch (attack_kind)
        {
            case 0:
                roller_attack();
                break;
            case 1:
                charger_attack();
                break;
            case 2:
                shooter_attack();
                break;
        }

    }

    void OnCollisionEnter2D(Collision2D collision2d)
    {
        if (collision2d.gameObject.tag == "Floor")
        {
            jump = false;
        }

        // Falling onto the object named gameover reloads the current scene.
        if (collision2d.gameObject.name == "gameover")
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }
    
    void OnTriggerEnter2D(Collider2D collider2d)
     {
         if(collider2d.gameObject.tag == "Player")
         {
             // Hides and untags the player so later triggers no longer match "Player";
             // Ika_controller then runs the fade and reload from gameoverFlag.
             Instantiate(deathEfPrefab, collider2d.transform.position, collider2d.transform.rotation);
             collider2d.gameObject.GetComponent<Ika_controller>().gameoverFlag = true;
             collider2d.GetComponent<SpriteRenderer>().enabled = false;
             collider2d.gameObject.tag = "Untagged";
         }
     }
    
}
