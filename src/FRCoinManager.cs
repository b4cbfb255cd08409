using UnityEngine;

public class FRCoinManager : MonoBehaviour
{
    public GameObject coinManager;
    private GameObject go;

    // Start is called before the first frame update
    void Start()
    {
          SpawnCoins();
    }

    public void SpawnCoins()
    {
        // Parented to this spawner so the coin group moves and is destroyed with it.
        go = Instantiate(coinManager, transform.position, Quaternion.identity);
        go.transform.parent = transform;
    }
}
