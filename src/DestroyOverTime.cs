using UnityEngine;

/// <summary>
/// Destroys its object once timeToDestroy seconds have passed; zero or less destroys it on the
/// first frame.
/// </summary>
public class DestroyOverTime : MonoBehaviour
{
    public float timeToDestroy;

    // Update is called once per frame
    void Update()
    {
        // Counts down, then destroys itelf.
        timeToDestroy -= Time.deltaTime;
        if(timeToDestroy <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
