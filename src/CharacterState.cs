/// <summary>
/// States that Player and Enemy assign to their inherited state field.
/// </summary>
public enum CharacterState
{
    Idle = 0,
    Run = 1,
    Jump = 2,
    Attack1 = 3,
    Attack2 = 4,
    Hit1 = 5,
    Hit2 = 6,
    Death = 7,
}
