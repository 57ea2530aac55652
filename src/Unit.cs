/// <summary>
/// Drives an animated unit's lives and its Animator "State" parameter, playing a random hit
/// animation or death when damaged. GetDamage lowers lives, and when the unit is not attacking it
/// plays Hit1 or Hit2, which the Damage coroutine resets to Idle. At zero lives, personDead shows
/// Death, disables the component, stops coroutines and tells the canvas. Start must assign animator
/// before state is used.
/// </summary>
public abstract class Unit : UnityEngine.MonoBehaviour
{
    protected int lives;
    protected UnityEngine.Animator animator;
    public UIController canvas;

    protected bool action;
    public bool isAttack;

    protected CharacterState state
    {
        get { return (CharacterState) this.animator.GetInteger("State"); }
        set { this.animator.SetInteger("State", (int) value); }
    }

    protected virtual void Start()
    {
        this.animator = GetComponent<UnityEngine.Animator>();
    }

    protected void GetDamage()
    {
        lives--;
        if (!isAttack)
        {
            action = true;
            state = CharacterState.Idle;
            if (lives > 0)
            {
                // With integer arguments the upper bound is excluded, so random is 0 or 1.
                int random = UnityEngine.Random.Range(0,2);
                if (random == 0)
                {
                    state = CharacterState.Hit1;
                }
                else
                {
                    state = CharacterState.Hit2;
                }

                StartCoroutine(Damage());
            }
            else
            {
                personDead();
            }
        }
        else if (lives <= 0)
        {
            personDead();
        }
    }

    private void personDead()
    {
        state = CharacterState.Death;
        enabled = false;
        // A pending attack or hit would set Idle again, and an attack could still strike.
        StopAllCoroutines();

        // Deaths of non-player units are counted, while the player's death ends the game.
        if (tag != "Player")
        {
            canvas.Count();
        }
        else
        {
            canvas.EndGame();
        }
    }

    private System.Collections.IEnumerator Damage()
    {
        if (lives <= 0)
        {
            personDead();
        }

        // After 0.2 seconds the unit returns to Idle and action clears, unless personDead has
        // stopped this coroutine first.
        yield return new UnityEngine.WaitForSeconds(0.2f);
        state = CharacterState.Idle;
        action = false;
    }
}
