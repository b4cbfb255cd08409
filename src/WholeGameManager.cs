using UnityEngine;
using UnityEngine.UI;

public class WholeGameManager : MonoBehaviour
{
    //Singleton
    private static WholeGameManager instance = null;
    public static WholeGameManager Instance
    {
        get
        {
            return instance;
        }
    }

    public int timeTriedToShowInterstetial;
    void Awake()
    {
        //Check if instance already exists
        if (instance == null)
        {
            //if not, set instance to this
            instance = this;
        }

        //If instance already exists and it's not this:
        else if (instance != this)
        {
            //Then destroy this. This enforces the singleton pattern, meaning there can only ever be one instance of a GameManager.
            Destroy(gameObject);
        }

        // Keeps the surviving instance across scene loads, so timeTriedToShowInterstetial keeps
        // its count.
        DontDestroyOnLoad(this);
    }
}
