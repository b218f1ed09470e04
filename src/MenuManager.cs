/*
 * Gives scripts one shared MenuManager with its medal sprites, found in the scene on first access
 * and reused while the reference is not null.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    static MenuManager _instance;
    public static MenuManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuManager>();
            }
            return _instance;
        }
    }

    public Sprite[] medalSprites;
}
