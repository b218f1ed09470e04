/*
 * Runs the main menu vehicle shop, keeping money and color purchases in PlayerPrefs. Vehicle
 * buttons change CurrentVehicle within range, and color buttons either select an owned color or
 * buy one for 300. After each change UpdateShop shows only the current model with its selected
 * material. It also updates the locks, button tints and selection frame, then shows money. Keys
 * follow the patterns "colorbought_vehicle_id=V_color_id=C" and "selectedcolor_vehicle_id=V".
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuECS : MonoBehaviour
{
    const int ColorCost = 300;

    public GameObject ButtonPreviousVehicle;
    public GameObject ButtonNextVehicle;

    public Text MoneyText;

    public Image[] ButtonColor;
    public GameObject[] ColorLocks;
    
    public GameObject RamkaSelectedColor;

    int LastOpenLevel;

    public GameObject ButtonBuyLevel;

    public int CurrentVehicle;
    public Vehicle[] Vehicles;

    [Serializable]
    public class Vehicle
    {
        public string Name;
        public GameObject model;
        public Renderer rend;
        public int MaterialIndex;
        public Material[] availableMaterials;
        public Color[] colors;
    }

    void Start()
    {
        // The "money" key is missing only on first launch or after Delete clears prefs. UpdateShop
        // writes it through UpdateMoney, so later launches skip this block.
        if (!PlayerPrefs.HasKey("money"))
        {
            for (int i = 0; i < Vehicles.Length; i++)
            {
                // Color 0 of every vehicle is granted for free. It also matches the default
                // selected color, because GetInt returns 0 for a missing key.
                PlayerPrefs.SetInt("colorbought_vehicle_id=" + i + "_color_id=" + 0, 1);
            }
        }

        UpdateShop();
    }

    void Update()
    {
        //INPUT KEYBOARD

        //DEL - delete all prefs
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
            Debug.Log("Delete player prefs");
        }
        // P - gain 1000 money
        if (Input.GetKeyDown(KeyCode.P))
        {
            UpdateMoney(1000);
            Debug.Log("Progress=" + PlayerPrefs.GetInt("progress"));
        }
    }

    public void BTN_ChangeVehicle(int delta)
    {
        // Clamped rather than wrapped: delta -1 at vehicle 0 stays at 0.
        CurrentVehicle = Mathf.Clamp(CurrentVehicle + delta, 0, Vehicles.Length - 1);
        UpdateShop();
    }

    public void BTN_BuyOrSelectColor(int index)
    {
        string key = "colorbought_vehicle_id=" + CurrentVehicle + "_color_id=" + index;
        //Если ты уже купил цвет, просто выбери его
        if (PlayerPrefs.GetInt(key) == 1)
        {
            PlayerPrefs.SetInt("selectedcolor_vehicle_id=" + CurrentVehicle, index);
        }
        else
        {
            int money = PlayerPrefs.GetInt("money");
            // Buying does not select the color; a second press on the now-owned color selects it.
            // With 450 money a purchase leaves 150, and with 250 nothing changes.
            if (money >= ColorCost)
            {
                UpdateMoney(-ColorCost);
                PlayerPrefs.SetInt(key, 1);

            }
        }
        UpdateShop();
    }

    void UpdateShop()
    {
        //Selected vehicle
        if (CurrentVehicle == 0)
        { ButtonPreviousVehicle.SetActive(false); }
        else
        {
            ButtonPreviousVehicle.SetActive(true);
        }
        if (CurrentVehicle == (Vehicles.Length - 1))
        { ButtonNextVehicle.SetActive(false); }
        else
        { ButtonNextVehicle.SetActive(true); }

        for (int i = 0; i < Vehicles.Length; i++)
        {
            if (i == CurrentVehicle)
            {
                Vehicles[i].model.SetActive(true);
                // The new array is assigned back whole, since Unity applies a renderer's material
                // changes only on assignment. Only the slot at MaterialIndex is swapped; all other
                // slots keep their current materials.
                Material[] mats = new Material[Vehicles[i].rend.sharedMaterials.Length];

                for (int u = 0; u < mats.Length; u++)
                {
                    if (u == Vehicles[i].MaterialIndex)
                    {
                        mats[u] = Vehicles[i].availableMaterials[PlayerPrefs.GetInt("selectedcolor_vehicle_id=" + CurrentVehicle)];

                    }
                    else
                    {
                        mats[u] = Vehicles[i].rend.sharedMaterials[u];
                    }
                }

                Vehicles[i].rend.sharedMaterials = mats;
            }
            else
            {
                Vehicles[i].model.SetActive(false);
            }
        }


        // ColorLocks, ButtonColor and the current vehicle's colors are indexed together, so each
        // needs at least as many entries as ColorLocks.
        for (int u = 0; u < ColorLocks.Length; u++)
        {
            string key = "colorbought_vehicle_id=" + CurrentVehicle + "_color_id=" + u;
            if (PlayerPrefs.GetInt(key) == 1)
            {
                ColorLocks[u].SetActive(false);
            }
            else
            {
                ColorLocks[u].SetActive(true);
            }


            ButtonColor[u].color = Vehicles[CurrentVehicle].colors[u];
        }

        //выбранный коллор
        int selectedColor = PlayerPrefs.GetInt("selectedcolor_vehicle_id=" + CurrentVehicle);


        // The selection frame is placed over the lock icon at the selected color's index.
        RamkaSelectedColor.transform.position = ColorLocks[selectedColor].transform.position;

        UpdateMoney();
    }
    public void UpdateMoney()
    {
        // Adding 0 refreshes the text and also writes the "money" key, which the first-launch
        // check in Start relies on.
        UpdateMoney(0);
    }

    public void UpdateMoney(int MoneyAmount)
    {
        int oldmoney = PlayerPrefs.GetInt("money");
        // Negative amounts are how purchases subtract. No lower bound is applied here, and the
        // caller checks the balance first.
        oldmoney += MoneyAmount;
        PlayerPrefs.SetInt("money", oldmoney);
        MoneyText.text = oldmoney.ToString();

    }
}
