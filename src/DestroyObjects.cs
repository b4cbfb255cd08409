using UnityEngine;

public class DestroyObjects : MonoBehaviour
{
    public float destroyTime;

    // Update is called once per frame
    void Update()
    {
        // Calling this every frame schedules destruction again, but the object still goes after
        // destroyTime.
        Destroy(gameObject,destroyTime);
    }
}
