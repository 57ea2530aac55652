/*
 * Drives an enemy that chases the player within seven units, attacks when the player is closer
 * than 1.6, and otherwise idles. The inherited action flag gates Update: Attack sets it and the
 * nowAttack coroutine clears it, so no new move or attack starts mid-swing. The enemy takes damage
 * on trigger contact with a Tool-tagged collider, and only while the player's own isAttack is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : Unit
{
    private Player player;

    protected override void Start()
    {
        base.Start();
        lives = 3;
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    private void Update()
    {
        if (Vector3.Distance(player.transform.position, transform.position) <= 7 && Vector3.Distance(player.transform.position, transform.position) >= 1.6f && !action)
            Move(); //Если игрок рядом, то идем к нему
        else if (Vector3.Distance(player.transform.position, transform.position) < 1.6f && !action)
            Attack(); //Если очень близко, то атакуем
        else if (!action)
            state = CharacterState.Idle; //Иначе стоим
    }

    private void Attack()
    {
        int random = Random.Range(0, 2);

        if (random == 0)
            state = CharacterState.Attack2;
        else
            state = CharacterState.Attack1;

        action = true;

        StartCoroutine(nowAttack());
    }

    /// <summary>
    /// One swing lasts 1.8 s: a 0.35 s wind-up, then 0.65 s with isAttack set so Player can take
    /// damage, then 0.8 s of idle before action clears.
    /// </summary>
    private IEnumerator nowAttack()
    {
        yield return new WaitForSeconds(0.35f);

        isAttack = true; //Наносим урон
        yield return new WaitForSeconds(0.65f);
        state = CharacterState.Idle;
        isAttack = false;
        yield return new WaitForSeconds(0.8f);

        action = false;
    }

    private void Move()
    {
        state = CharacterState.Run;

        transform.LookAt(player.transform);
        transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.forward, 2.5f * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        //Задеваем нож врага
        if (other.gameObject.tag == "Tool" && player.isAttack && this.lives > 0)
            GetDamage();
    }
}
