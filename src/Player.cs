/*
 * Controls the player from the Stick: it turns toward the stick direction, moves while vertical
 * input is nonzero, and idles otherwise. Attack and Jump are public entry points that set the
 * inherited action flag and start coroutines that clear it, so the two cannot overlap. Trigger
 * contact with an enemy whose isAttack is set costs a life and a health-bar step, and a roughly
 * one-second cooldown tracked in enemyRate follows.
 */
using System.Collections;
using UnityEngine;

public class Player : Unit
{
    private Rigidbody rigidbody;
    private float cameraY; //Для поворота камеры относительно мыши
    public Stick stick;

    /// <summary>
    /// A value of 1 means the player can be hit. Any other positive value is a countdown.
    /// </summary>
    private float enemyRate = 1f;

    protected override void Start()
    {
        base.Start();
        lives = 10;
        rigidbody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (stick.Horizontal() != 0)
        {
            // Builds a point offset by the stick vector on the XZ plane, so LookAt faces the input
            // direction. Pure vertical input leaves the facing unchanged.
            Vector3 dir = new Vector3(transform.position.x + stick.Horizontal(), transform.position.y, transform.position.z + stick.Vertical());

            transform.LookAt(dir);
        }

        if(stick.Vertical() > 0)
        {
            Move(1);
        }
        else if(stick.Vertical() < 0)
        {
            Move(-1);
        }
        else if (!action)
            state = CharacterState.Idle;

        // Example: a hit drops enemyRate just below 1. It then falls by deltaTime each frame, and
        // after about a second it reaches zero and resets to 1.
        if (enemyRate != 1 && enemyRate > 0)
            enemyRate -= Time.deltaTime;
        else if (enemyRate <= 0)
            enemyRate = 1;
    }

    private void Move(float sign)
    {
        // Vertical and sign agree, so dir always points forward and backward input also moves
        // forward.
        Vector3 dir = stick.Vertical() * transform.forward * sign;
        transform.position = Vector3.MoveTowards(transform.position, transform.position + dir, 3 * Time.deltaTime);
        state = CharacterState.Run;
    }

    public void Attack()
    {
        if (!action)
        {
            action = true;
            int random = Random.Range(0, 2);

            if (random == 0)
                state = CharacterState.Attack1;
            else
                state = CharacterState.Attack2;

            
            StartCoroutine(nowAttack());
        }
    }

    public void Jump()
    {
        if (!action)
        {
            action = true;
            rigidbody.AddForce(transform.up * 3, ForceMode.Impulse);
            state = CharacterState.Jump;
            StartCoroutine(nowJump());
        }
    }

    private IEnumerator nowAttack()
    {
        yield return new WaitForSeconds(0.2f);

        isAttack = true; //Наносим урон
        yield return new WaitForSeconds(0.8f);
        action = false;

        isAttack = false;
        state = CharacterState.Idle;
    }

    private IEnumerator nowJump()
    {
        yield return new WaitForSeconds(0.8f);

        action = false;
        state = CharacterState.Idle;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy" && enemyRate == 1)
        {
            Enemy enemy = other.gameObject.GetComponentInParent<Enemy>();
            if (enemy.isAttack)
            {
                GetDamage();
                canvas.GetDamage();
                enemyRate -= Time.deltaTime;
            }
        }
    }

    public bool checkLive()
    {
        if (this.lives > 0)
            return true;
        return false;
    }
}
