using UnityEngine;

public class TargetText : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Removes the object 1.5 s after it appears.
        Destroy(gameObject, 1.5f);
    }
}
