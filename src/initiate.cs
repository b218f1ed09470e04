using UnityEngine;

public class initiate : MonoBehaviour
{
    public GameObject[] prefab;

    /// <summary>
    /// Instantiates every listed prefab once, in Awake.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < prefab.Length; i++)
        {
            Instantiate(prefab[i]);
        }
    }
}
