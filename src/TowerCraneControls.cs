/*
 * Drives a tower crane from cross-platform input axes in FixedUpdate: it rotates the crane base,
 * slides the hook base between two dummy points, raises or lowers the hook between two other
 * dummies, and spins the hook. Speeds are scaled once in Start by an upgrade level read from
 * PlayerPrefs. After each movement step, a downward raycast from the hook base lifts the hook if
 * it has sunk below the terrain. UI buttons can cycle the crane camera through preset places and
 * record press state in the Buttons array.
 */
using UnityEngine;
using XInputDotNetPure;
using UnityStandardAssets.CrossPlatformInput;

public class TowerCraneControls : MonoBehaviour {
    /// <summary>
    /// Lazily found the first time Instance is read and cached after that.
    /// </summary>
    static TowerCraneControls _instance;
    public static TowerCraneControls Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TowerCraneControls>();
            }
            return _instance;
        }
    }

    #region Public Variables

    public Transform HookBase;
    public Transform Hook;
    public Transform HookGrabPoint;
    public Transform Tros;

    public Transform DummyHookBaseFar;
    public Transform DummyHookBaseClose;
    public Transform DummyHookHigh;
    public Transform DummyHookLow;

    float HookBaseSpeed = 0.1f;
    float HookSpeed = 0.3f;

    float InverseLerpHookBase;
    float InverseLerpHook;

    public LayerMask OnlyTerrainLayer;

    float CraneBaseRotatingSpeed = 15;

    #endregion
    #region Buttons
    /// <summary>
    /// Marks the button at this index as held; BTN_Up clears it back to 0.
    /// </summary>
    public void BTN_Down(int BTN_index)
    {
        Buttons[BTN_index] = 1;
    }

    public void BTN_Up(int BTN_index)
    {
        Buttons[BTN_index] = 0;
    }

    /// <summary>
    /// Static, so the camera choice is shared by all instances and outlives a single crane.
    /// </summary>
    static int CameraIndex;
    public Transform CraneCamera;
    public Transform[] CraneCameraPlaces;

    public void BTN_ChangeCamera()
    {
        // Wraps to 0 after the last place; parenting the camera to the place makes it follow that
        // place as the crane moves.
        CameraIndex++;
        if (CameraIndex >= CraneCameraPlaces.Length)
        {
            CameraIndex = 0;
        }
        CraneCamera.position = CraneCameraPlaces[CameraIndex].position;
        CraneCamera.rotation = CraneCameraPlaces[CameraIndex].rotation;
        CraneCamera.SetParent(CraneCameraPlaces[CameraIndex]);
    }

    #endregion
    #region UIButtons

    public float[] Buttons;

    public void MoveHookAwayFromEarth(float amount)
    {
        Hook.transform.Translate(Vector3.up * amount * Time.deltaTime, Space.World);
        Debug.Log("Up!");
    }

    RaycastHit hit;
    Ray ray;


    void HookRaycastToTheEarth()
    {
        ray = new Ray(HookBase.transform.position, Vector3.down);


        // Only terrain hits within 200 units count; a hook above the ground is left alone, one
        // below is moved 0.1 units above the hit point.
        if (Physics.Raycast(ray, out hit, 200, OnlyTerrainLayer))
        {
            if (hit.point.y > Hook.transform.position.y)
            {
                Hook.transform.position = hit.point + Vector3.up * 0.1f;
            }
        }

    }

    #endregion


    float ParameterMultiplier = 1;

    void Start()
    {
        // Stepping back one before BTN_ChangeCamera increments means the camera returns to the
        // current index; from a starting value of 0 this selects place 0.
        CameraIndex--;
        BTN_ChangeCamera();
        // Upgrade level 0 gives 0.6, level 4 gives 1.0, so each level adds 10% to all three
        // speeds.
        ParameterMultiplier = 0.6f + 0.1f * PlayerPrefs.GetInt("upgradeid=" + 0);

        CraneBaseRotatingSpeed *= ParameterMultiplier;
        HookBaseSpeed *= ParameterMultiplier;
        HookSpeed *= ParameterMultiplier;

    }

    void FixedUpdate()
    {
        #region Movement
        transform.Rotate(Vector3.up * CrossPlatformInputManager.GetAxis("Horizontal") * Time.deltaTime * CraneBaseRotatingSpeed, Space.World);

        // Current hook-base position as a 0..1 fraction between the close and far dummies; input
        // nudges that fraction and Lerp, which clamps it, keeps the hook base on the segment
        // between them.
        InverseLerpHookBase = Mathf.InverseLerp(DummyHookBaseClose.localPosition.z, DummyHookBaseFar.localPosition.z, HookBase.transform.localPosition.z);
        HookBase.transform.position = Vector3.Lerp(DummyHookBaseClose.position, DummyHookBaseFar.position, InverseLerpHookBase + CrossPlatformInputManager.GetAxis("Vertical") * Time.deltaTime * HookBaseSpeed);

        // Fraction is 0 at the high dummy and 1 at the low one, so positive Vertical2 input
        // reduces it and raises the hook.
        InverseLerpHook = Mathf.InverseLerp(DummyHookHigh.position.y, DummyHookLow.position.y, Hook.position.y);
        Hook.transform.position = Vector3.Lerp(DummyHookHigh.position, DummyHookLow.position, InverseLerpHook + -CrossPlatformInputManager.GetAxis("Vertical2") * Time.deltaTime * HookSpeed);//Можно Lerp, можно тупо Movetowards

        Hook.transform.Rotate(Vector3.up * CrossPlatformInputManager.GetAxis("Horizontal2") * Time.deltaTime * 15, Space.World);

        // Runs after movement so the terrain check corrects the hook's final position for this
        // step.
        HookRaycastToTheEarth();
        #endregion
    }
}
