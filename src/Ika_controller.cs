/*
 * Player controller: arrow keys, Z and X move, jump and attack with the weapon kind read from
 * PlayState at start. Movement and jumping run in FixedUpdate and attacks in Update, and both stop
 * once gameoverFlag is set, as the enemy, shot and kill-zone triggers do. After that, Update fades
 * in the canvas panel. Four seconds later it either spends a life and reloads the scene, or
 * restores five lives and returns to the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ika_controller : MonoBehaviour
{

    //移動変数
    private int direction = 1;
    public float jump_force = 7.5f;
    /// <summary>
    /// Cleared by OnCollisionStay2D while pushing into a Wall, and set again by Move's idle branch.
    /// </summary>
    private bool right;
    private bool left;
    /// <summary>
    /// True from a jump until the next Floor contact.
    /// </summary>
    private bool jump;
    private bool attack;
    public int attack_kind;
    /// <summary>
    /// Roller or shooter cooldown, or charger charge time, depending on attack_kind.
    /// </summary>
    private float timer;
    public GameObject attackRollerPrefab;
    public GameObject attackChargerPrefab;
    public GameObject attackShooterPrefab;
    public GameObject deathEfPrefab;
    public GameObject bulletLine;
    public GameObject gage;
    private Vector3 first_gage;
    public bool gameoverFlag;
    public GameObject playState;
    //弾
    //ゲームオーバー
    public GameObject bulletlinePrefab;
    public Canvas canvas;
    private float alpha;
    private float Gtimer;

    void Move()
    {
        // The roller kind (0) runs at 8 units/s and the others at 6; vertical speed is kept.
        if (Input.GetKey(KeyCode.RightArrow) && right)
        {
            direction = 1;
            this.transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0f, transform.eulerAngles.z);
            if (attack_kind == 0)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(8f, GetComponent<Rigidbody2D>().velocity.y);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(6f, GetComponent<Rigidbody2D>().velocity.y);
            }
        }
        else if (Input.GetKey(KeyCode.LeftArrow) && left)
        {
            direction = -1;
            this.transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180f, transform.eulerAngles.z);
            if (attack_kind == 0)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-8f, GetComponent<Rigidbody2D>().velocity.y);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-6f, GetComponent<Rigidbody2D>().velocity.y);
            }
        }
        else
        {
            // Reached with no arrow held or when the held direction is blocked: horizontal speed
            // drops to zero and both directions are allowed again, so wall contact on the next
            // step blocks it anew.
            right = true;
            left = true;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0f, GetComponent<Rigidbody2D>().velocity.y);
        }
    }

    void Jump()
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();

        if (!jump && Input.GetKey(KeyCode.Z))
        {
            // Besides jump being false, vertical speed must be within 0.001, so no impulse is
            // applied while rising or falling.
            if (Mathf.Abs(rb.velocity.y) <= 0.001f)
            {
                jump = true;
                Debug.Log(jump);
                rb.AddForce(Vector2.up * jump_force, ForceMode2D.Impulse);
            }
        }
    }

    void roller_attack()
    {
        if (!attack)
        {
            if (Input.GetKey(KeyCode.X))
            {
                attack = true;
                timer = 0f;
                // The player sits on the layer named muteki for the 0.5 s roll, then goes back to
                // Default.
                gameObject.layer = LayerMask.NameToLayer("muteki");
                Vector3 roll_dis = new Vector3(0.8f, 0f, 0f);
                // The roller appears 0.8 units ahead in the facing direction, mirrored and
                // parented so it moves with the player.
                GameObject attackChar = Instantiate(attackRollerPrefab, transform.position + roll_dis * direction, transform.rotation);
                Vector3 attack_scale = attackChar.transform.localScale;
                attack_scale.x = attack_scale.x * -1;
                attackChar.transform.localScale = attack_scale;
                attackChar.transform.SetParent(this.transform);
            }
        }
        if (attack == true)
        {
            timer += Time.deltaTime;
            // Holding X starts a new roll as soon as this 0.5 s window ends.
            if (timer >= 0.5f)
            {
                attack = false;
                gameObject.layer = LayerMask.NameToLayer("Default");
            }
        }
    }
    void charger_attack()
    {
        // The gauge shows charge: timer 0.25 gives half width and 0.5 or more gives full width; at
        // rest timer is 0, so the gauge is empty.
        if (timer <= 0.5f)
        {
            gage.transform.localScale = new Vector3((timer / 0.5f) * first_gage.x, first_gage.y, first_gage.z);
        }
        else
        {
            gage.transform.localScale = first_gage;
        }
        // Release is checked before hold, so the release frame adds no charge; a release before
        // 0.5 s discards the charge without firing.
        if(Input.GetKeyUp(KeyCode.X))
        {
            if (timer >= 0.5f)
            {
                GameObject attackChar = Instantiate(attackChargerPrefab, bulletLine.transform.position, bulletLine.transform.rotation);
                attackChar.transform.SetParent(this.transform);
            }
            timer = 0f;
        }
        if(Input.GetKey(KeyCode.X))
          {
            timer += Time.deltaTime;
           }
        
    }
    //弾シューター
    void shooter_attack()
    {
        if (!attack)
        {
            if (Input.GetKey(KeyCode.X))
            {
                attack = true;
                timer = 0f;

                // The bullet starts at the player's centre and gets impulse 10 toward the sight
                // line; a line straight up gives rad π/2 and impulse (0, 10).
                GameObject attackChar = Instantiate(attackShooterPrefab, transform.position, bulletLine.transform.rotation);
                float rad = Mathf.Atan2(bulletLine.transform.position.y - transform.position.y, bulletLine.transform.position.x - transform.position.x);

                Vector2 velocity = new Vector2(Mathf.Cos(rad), Mathf.Sin(rad));
                attackChar.transform.GetComponent<Rigidbody2D>().AddForce(velocity * 10f, ForceMode2D.Impulse);
            }
        }
        if (attack == true)
        {
            timer += Time.deltaTime;
            // Allows 0.2 s between shots while X is held.
            if (timer >= 0.2f)
            {
                attack = false;
            }
        }
    }

    void attack_matome()
    {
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


    void Start()
    {
        playState = GameObject.Find("PlayState");
        // The title screen writes charaKind: 0 roller, 1 charger, 2 shooter.
        attack_kind = playState.GetComponent<PlayState>().charaKind;
        gameoverFlag = false;
        // Records the full gauge scale before charger_attack rescales it.
        first_gage = gage.transform.localScale;
        if(attack_kind == 1)
         {
             bulletLine.GetComponent<SpriteRenderer>().enabled = true;
         }
         else
         {
             bulletLine.GetComponent<SpriteRenderer>().enabled = false;
         }
    }


    void Update()
    {
        if (!gameoverFlag)
        {
            attack_matome();
        }
        else
        {
            Gtimer += Time.deltaTime;
            // alpha rises 0.3 per second, reaching opaque after about 3.3 s, before the 4 s
            // transition.
            alpha += 0.3f * Time.deltaTime;
            canvas.enabled = true;
            canvas.transform.FindChild("Panel").GetComponent<Image>().color = new Color(0f, 0f, 0f, alpha);
            // With lives left, it spends one and replays the stage; with none left, it refills to
            // 5 and loads the title scene.
            if (playState.GetComponent<PlayState>().life > 0)
            {
                if (Gtimer >= 4.0f)
                {
                    playState.GetComponent<PlayState>().life--;
                    Application.LoadLevel(Application.loadedLevel);
                }
            }
            else
            {
                if (Gtimer >= 4.0f)
                {
                    playState.GetComponent<PlayState>().life = 5;
                    Application.LoadLevel("TitleScene");
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Once the game is over, Move is skipped, so the body's last velocity is left untouched.
        if (!gameoverFlag)
        {
            Move();
            Jump();
        }
    }

    void OnCollisionEnter2D(Collision2D collision2d)
    {
        if (collision2d.gameObject.tag == "Floor")
        {
            jump = false;
        }

        if (collision2d.gameObject.name == "gameover")
        {
            // Touching the object named gameover restarts the scene directly without spending a
            // life.
            Application.LoadLevel(Application.loadedLevel);
        }
    }
    void OnCollisionStay2D(Collision2D collision2d)
    {
        // Blocks only the direction being pushed into, checked each physics step while touching a
        // Wall.
        if (collision2d.gameObject.tag == "Wall" && Input.GetKey(KeyCode.LeftArrow))
        {
            left = false;
        }
        if (collision2d.gameObject.tag == "Wall" && Input.GetKey(KeyCode.RightArrow))
        {
            right = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col2d)
    {
        // An Enemy-tagged trigger is destroyed with a death effect at its position.
        if (col2d.tag == "Enemy")
        {
            Instantiate(deathEfPrefab, col2d.transform.position, col2d.transform.rotation);
            Destroy(col2d.gameObject);
        }
    }
}
