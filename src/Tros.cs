using UnityEngine;

public class Tros : MonoBehaviour
{
    public float ScaleCoeff;

    public Transform Hook;
    public Transform HookBase;

    float HookBaseY;
    Transform tr;
    // Use this for initialization
    void Start()
    {
        tr = transform;
        HookBaseY = HookBase.transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        HookBaseY = HookBase.transform.position.y;
        // Z scale follows the base-to-hook height gap, e.g. gap 10 with ScaleCoeff 0.5 gives 5.
        tr.localScale = new Vector3(0.4f, 0.4f, ((HookBaseY - Hook.position.y) * ScaleCoeff));
    }
}
