/*
 * Drives the menu scene's colour shop, vehicle browser, keys and level panel, then reads the
 * results from MainMenuECS, UI_LevelPanel and PlayerPrefs. Saved data is cleared before each test,
 * so the values a test writes before Load are the only saved values present when the scene starts,
 * and money written between clicks changes what the next click does.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void ColourShopSellsLockedColoursAndSelectsBoughtOnes()
    {
        Load("menu");
        var shop = Find<MainMenuECS>();
        // With no saved data, colour 0 of both vehicles is expected to be recorded as bought once
        // the menu loads.
        Assert.Equal(1, PlayerPrefs.GetInt("colorbought_vehicle_id=0_color_id=0"));
        Assert.Equal(1, PlayerPrefs.GetInt("colorbought_vehicle_id=1_color_id=0"));
        Assert.False(shop.ColorLocks[0].activeSelf);
        Assert.True(shop.ColorLocks[2].activeSelf);

        // With 0 money the purchase fails: money still reads 0 and the lock stays shown.
        Run("click BTN_BuyOrSelectColor 2");
        Assert.Equal("0", shop.MoneyText.text);
        Assert.True(shop.ColorLocks[2].activeSelf);

        PlayerPrefs.SetInt("money", 350);
        Run("click BTN_BuyOrSelectColor 2");
        // 350 minus the 50 left implies that colour 2 costs 300, and its lock is hidden once it is
        // bought.
        Assert.Equal("50", shop.MoneyText.text);
        Assert.False(shop.ColorLocks[2].activeSelf);
        Assert.Equal("truck red", shop.Vehicles[0].rend.sharedMaterials[1].name);

        // Clicking a colour already bought costs nothing, because money stays at 50, and it
        // selects that colour, moving the selection frame onto its lock.
        Run("click BTN_BuyOrSelectColor 2");
        Assert.Equal("50", shop.MoneyText.text);
        Assert.Equal(new[] { "glass", "truck blue" }, System.Array.ConvertAll(shop.Vehicles[0].rend.sharedMaterials, m => m.name));
        Near(shop.ColorLocks[2].transform.position, shop.RamkaSelectedColor.transform.position);
    }

    [Fact]
    public void VehicleBrowsingStopsAtBothEndsAndHidesTheButtonThere()
    {
        Load("menu");
        var shop = Find<MainMenuECS>();
        // Stepping back from vehicle 0 keeps the index at 0 and hides the previous button.
        Run("click BTN_ChangeVehicle -1");
        Assert.Equal(0, shop.CurrentVehicle);
        Assert.False(shop.ButtonPreviousVehicle.activeSelf);
        Assert.True(shop.ButtonNextVehicle.activeSelf);

        // Two steps forward from 0 end at 1, so the second step is expected to do nothing at the
        // last vehicle and to hide the next button.
        Run("click BTN_ChangeVehicle 1", "click BTN_ChangeVehicle 1");
        Assert.Equal(1, shop.CurrentVehicle);
        Assert.True(shop.ButtonPreviousVehicle.activeSelf);
        Assert.False(shop.ButtonNextVehicle.activeSelf);
        Assert.True(shop.Vehicles[1].model.activeSelf);
        Assert.False(shop.Vehicles[0].model.activeSelf);
    }

    [Fact]
    public void KeyPAddsMoneyAndDeleteWipesSavedData()
    {
        Load("menu");
        Run("key P");
        // Starting from cleared data, P adds 1000 to a balance of 0, and the amount is both shown
        // and saved.
        Assert.Equal("1000", Find<MainMenuECS>().MoneyText.text);
        Assert.Equal(1000, PlayerPrefs.GetInt("money"));

        Run("key Delete");
        // Delete is expected to remove every saved key, including the colour key written when the
        // menu loaded.
        Assert.False(PlayerPrefs.HasKey("money"));
        Assert.False(PlayerPrefs.HasKey("colorbought_vehicle_id=0_color_id=0"));
    }

    [Fact]
    public void LevelPanelShowsThisBridgesMedalsAndOpensTheNextMission()
    {
        // Medals are saved for missions 0 and 1 of bridge 1, and one for bridge 0 that must not
        // show while bridge 1 is chosen.
        PlayerPrefs.SetInt("BridgeIndex", 1);
        PlayerPrefs.SetInt("Medal_Bridgeid=1Missionid=0", 3);
        PlayerPrefs.SetInt("Medal_Bridgeid=1Missionid=1", 1);
        PlayerPrefs.SetInt("Medal_Bridgeid=0Missionid=2", 2);
        Load("menu");
        var panel = Find<UI_LevelPanel>();
        Assert.Equal("medal3", panel.MyMedals[0].GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("medal1", panel.MyMedals[1].GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(new[] { true, true, false, false, false }, System.Array.ConvertAll(panel.MyMedals, m => m.activeSelf));
        // Three missions are open: the two with medals plus the one after them.
        Assert.Equal(new[] { true, true, true, false, false }, System.Array.ConvertAll(panel.MyMissions, b => b.interactable));
    }
}
